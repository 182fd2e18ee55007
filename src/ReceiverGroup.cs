/// <summary>
/// Lets you define options for receiver selections in PhotonNetwork.RaiseEvent.
/// </summary>
/// \ingroup publicApi
public enum ReceiverGroup : byte
{
    Others,

    All,

    MasterClient
}
