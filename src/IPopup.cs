/// <summary>
/// A screen that pops up
/// </summary>
public interface IPopup
{
    // Shows the screen
    void Show();
    // Hides the screen
    void Hide();
}
