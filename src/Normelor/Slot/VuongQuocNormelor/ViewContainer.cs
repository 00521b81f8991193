namespace Normelor.Slot.VuongQuocNormelor
{
    /// <summary>
    /// The scene's objects of the VQR screen: the same as VQR New's.
    /// </summary>
    public class ViewContainer : VuongQuocNormelorNew.ViewContainer
    {
    }
}
