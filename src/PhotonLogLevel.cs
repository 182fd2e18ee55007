/// <summary>Log output of PUN classes is split in three categories. What exactly gets logged can be configured ingame (and in the PhotonServerSettings file).</summary>
/// \ingroup publicApi
public enum PhotonLogLevel
{
    /// <summary>Only log errors to console. PUN does not log warnings on purpose, to not allocate any heap memory.</summary>
    ErrorsOnly,

    /// <summary>Log only a little information. Good to see how PUN is getting things done. Not usable for release builds.</summary>
    Informational,

    /// <summary>Log full as much information as possible. This isn't recommended at all, as it might use heap memory using methods like ToString()</summary>
    Full
}
