/// <summary>
/// Byte-sized lobby kinds with values 0, 2 and 3, and 1 left unassigned.
/// </summary>
public enum LobbyType : byte
{
    Default = 0,

    SqlLobby = 2,

    AsyncRandomLobby = 3,
}
