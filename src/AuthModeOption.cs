/// <summary>Options for authentification modes. Currently used as parameter in OpCustomAuthenticationInit.</summary>
/// \ingroup publicApi
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss
}
