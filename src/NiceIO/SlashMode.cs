/*
 * Path separator styles: native, forward slash or backslash.
 */
namespace NiceIO
{
    public enum SlashMode
    {
        Native,
        Forward,
        Backward
    }
}
