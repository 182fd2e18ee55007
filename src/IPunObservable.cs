/// <summary>
/// This interface is used as definition of custom callback methods. Setting up a few methods in one script and adding that to a GameObject will also Register it as callback target.
/// </summary>
/// <remarks>
/// There is no transfer-protocol or anything. This is just a way of sending byte[] of serialized data in a way that users don't have to create it per script.
/// This is considered an unreliable way of transfering data. If you want to be sure data arrives, better RPC this data. Of course, you could do that in addition.
/// </remarks>
public interface IPunObservable
{
    /// <summary>
    /// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
    /// </summary>
    /// <remarks>
    /// This method will be called in scripts that are assigned as Observed component of a PhotonView.
    /// PhotonNetwork.sendRateOnSerialize affects how often this method is called.
    /// PhotonNetwork.sendRate affects how often packages are sent by this client.
    ///
    /// Implementing this method, you can customize which data a PhotonView regularly synchronizes.
    /// Your code defines what is being sent (content) and how your data is used by receiving clients.
    /// 
    /// Unlike other callbacks, <i>OnPhotonSerializeView only gets called when it is assigned to a PhotonView</i> as PhotonView.observed script.
    /// 
    /// To make use of this method, the PhotonStream is essential. It will be in "writing" mode" on the client that controls a PhotonView
    /// and in "reading mode" on the remote clients that just receive that the controlling client sends.
    /// If you skip writing any value into the stream, PUN will skip the update. Used carefully, this can conserve bandwidth
    /// and messages, which can have a performance benefit on some platforms.
    /// </remarks>
    /// \ingroup publicApi
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
