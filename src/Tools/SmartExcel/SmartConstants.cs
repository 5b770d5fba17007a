namespace BelleRia.Tools.SmartExcel
{
 /// <summary>
 /// Cell字体
 /// </summary>
 public enum CellFont {
  /// <summary>
  /// 字体0
  /// </summary>
  Font0 = 0x00,
  /// <summary>
  /// 字体1
  /// </summary>
  Font1 = 0x40,
  /// <summary>
  /// 字体2
  /// </summary>
  Font2 = 0x80,
  /// <summary>
  /// 字体3
  /// </summary>
  Font3 = 0xc0
 }

 /// <summary>
 /// 隐藏的值锁定
 /// </summary>
 public enum CellHiddenLocked {
  /// <summary>
  /// 正常
  /// </summary>
  Normal = 0,
  /// <summary>
  /// 锁定
  /// </summary>
  Locked = 0x40,
  /// <summary>
  /// 隐藏
  /// </summary>
  Hidden = 0x80
 }

 /// <summary>
 /// 文字格式
 /// </summary>
 public enum FontFormatting {
  /// <summary>
  /// 没有格式
  /// </summary>
  NoFormat = 0x00,
  /// <summary>
  /// 粗体
  /// </summary>
  Bold = 0x01, 
  /// <summary>
  /// 斜体
  /// </summary>
  Italic = 0x02,
  /// <summary>
  /// 下划线
  /// </summary>
  Underline = 0x04, 
  /// <summary>
  /// 删除线
  /// </summary>
  Strikeout = 0x08
 }

 /// <summary>
 /// 单元对其的方式
 /// </summary>
 public enum CellAlignment {
  /// <summary>
  /// 常规对齐方式
  /// </summary>
  GeneralAlign = 0x00,
  /// <summary>
  /// 向左对齐
  /// </summary>
  LeftAlign    = 0x01,
  /// <summary>
  /// 居中对齐
  /// </summary>
  CentreAlign  = 0x02,
  /// <summary>
  /// 向右对齐
  /// </summary>
  RightAlign   = 0x03,
  /// <summary>
  /// 填充对齐
  /// </summary>
  FillCell     = 0x04,

  /// <summary>
  /// 左边框
  /// </summary>
  LeftBorder   = 0x08,
  /// <summary>
  /// 右边框
  /// </summary>
  RightBorder  = 0x10,
  /// <summary>
  /// 上边框
  /// </summary>
  TopBorder    = 0x20,
  /// <summary>
  /// 下边框
  /// </summary>
  BottomBorder = 0x40,

  /// <summary>
  /// 阴影
  /// </summary>
  Shaded       = 0x80
 }

 /// <summary>
 /// 页边距类型
 /// </summary>
 public enum MarginTypes {
  /// <summary>
  /// 左边距
  /// </summary>
  LeftMargin   = 38,
  /// <summary>
  /// 右边距
  /// </summary>
  RightMargin  = 39,
  /// <summary>
  /// 上边距
  /// </summary>
  TopMargin    = 40,
  /// <summary>
  /// 底边距
  /// </summary>
  BottomMargin = 41
 }

 /// <summary>
 /// 值类型
 /// </summary>
 public enum ValueTypes {
  /// <summary>
  /// 整数
  /// </summary>
  Integer = 0x00,
  /// <summary>
  /// 浮点数
  /// </summary>
  Number  = 0x01,
  /// <summary>
  /// 文本
  /// </summary>
  Text    = 0x02
 }
}
