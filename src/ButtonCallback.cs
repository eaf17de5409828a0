/// <summary>
/// 定义按钮回调函数类型
/// </summary>
public delegate void ButtonCallback(int mode, int button);
