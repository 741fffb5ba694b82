/// <summary>
/// 可弹窗的界面接口
/// </summary>
public interface IPopup
{
    // 显示界面
    void Show();
    // 隐藏界面
    void Hide();
}
