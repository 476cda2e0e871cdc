/// <summary>
/// Version kinds; only release, the zero default, is defined.
/// </summary>
public enum VersionType
{
    release = 0,
}
