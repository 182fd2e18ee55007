/// <summary>Used to define the member of my PhotonTransformView component will send updates</summary>
/// \ingroup publicApi
public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
}
