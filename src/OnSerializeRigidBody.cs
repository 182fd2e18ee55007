/// <summary>Used to define which member of my PhotonRigidBodyView component will send updates</summary>
/// \ingroup publicApi
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}
