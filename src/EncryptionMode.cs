/// <summary>
/// Two encryption modes, payload or datagram, with explicit values 0 and 10.
/// </summary>
public enum EncryptionMode
{
    PayloadEncryption = 0,

    DatagramEncryption = 10,
}
