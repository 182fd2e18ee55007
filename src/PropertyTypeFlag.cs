using System;

/// <summary>
/// Used to define which properties should be sent/broadcasted to clients in SetProperties.
/// </summary>
[Flags]
public enum PropertyTypeFlag : byte
{
    None = 0x00,

    Game = 0x01,

    Actor = 0x02,

    GameAndActor = Game | Actor,
}
