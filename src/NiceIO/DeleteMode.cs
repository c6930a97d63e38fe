/*
 * Two delete modes, normal and soft, for the path library.
 */
namespace NiceIO
{
    public enum DeleteMode
    {
        Normal,
        Soft
    }
}
