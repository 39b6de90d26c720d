namespace ElneRex.UI
{
    /// <summary>
    /// Asked by cUIBackButtonManager to handle a back press; returns true when it did.
    /// </summary>
    public interface IUIBackButtonListener
    {
        bool BackButtonPressed();
    }
}
