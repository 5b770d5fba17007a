namespace BelleRia.Business.Workflow
{
 /// <summary>
 /// 操作动作
 /// </summary>
 public enum ActionFlagType : short
 {
  /// <summary>
  /// 未定义动作
  /// </summary>
  Unknown = 0,
  /// <summary>
  /// 改变状态
  /// </summary>
  ChangeStatus = 1,
  /// <summary>
  /// 正常向下
  /// </summary>
  GoForward = 2,
  /// <summary>
  /// 向下，不可驳回
  /// </summary>
  GoForwardNoBack = 3,
  /// <summary>
  /// 退回某个环节重复执行
  /// </summary>
  Repeat = 4,
  /// <summary>
  /// 结束工作流
  /// </summary>
  FinishFlow = 5,
 }

 /// <summary>
 /// 节点类型
 /// </summary>
 public enum StepFlagType : short
 {
  /// <summary>
  /// 未知的环节标志
  /// </summary>
  Unknown = 0,
  /// <summary>
  /// 开始步骤
  /// </summary>
  Begin = 1,
  /// <summary>
  /// 中级步骤
  /// </summary>
  Middle = 2,
  /// <summary>
  /// 结束步骤
  /// </summary>
  End = 3,
 }

 /// <summary>
 /// 环节处理人状态
 /// </summary>
 public enum OperatorStatusType : short 
 {
  /// <summary>
  /// 未定义
  /// </summary>
  Unknown = 0,
  /// <summary>
  /// 等待
  /// </summary>
  Wait = 1,
  /// <summary>
  /// 暂停
  /// </summary>
  Pause = 2,
  /// <summary>
  /// 运行
  /// </summary>
  Run = 3,
  /// <summary>
  /// 完成
  /// </summary>
  Finish = 4,
  /// <summary>
  /// 终止
  /// </summary>
  Stop = 5,
  /// <summary>
  /// 退回
  /// </summary>
  Repeat = 6
 }

 /// <summary>
 /// 环节状态
 /// </summary>
 public enum ProgressStatusType: short
 {
  /// <summary>
  /// 未定义
  /// </summary>
  Unknown = 0,
            /// <summary>
            /// 等待
            /// </summary>
            Wait = 1,
  /// <summary>
  /// 暂停
  /// </summary>
  Pause = 2,
  /// <summary>
  /// 运行
  /// </summary>
  Run = 3,
  /// <summary>
  /// 催办
  /// </summary>
  Hasten = 4,
  /// <summary>
  /// 完成
  /// </summary>
  Finish = 5,
  /// <summary>
  /// 取消
  /// </summary>
  Cancel = 6,
 }
}
