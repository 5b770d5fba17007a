using System;
using System.Data;

namespace BelleRia.Log
{
 /// <summary>
 /// 日志接口
 /// </summary>
 public interface ILogger
 {
  /// <summary>
  /// 记录日志
  /// </summary>
  /// <param name="msg">日志信息</param>
  void LogMessage(string msg);

  /// <summary>
  /// 记录异常日志
  /// </summary>
  /// <param name="msg">日志消息</param>
  /// <param name="exp">异常类</param>
  void LogException(string msg, Exception exp);

  /// <summary>
  /// 记录调试时间日志
  /// </summary>
  /// <param name="msg"></param>
  void LogDebugTime(string msg);

  /// <summary>
  /// 记录SQL时间
  /// </summary>
  /// <param name="SQL">Sql 语句</param>
  /// <param name="conn">连接</param>
  /// <param name="BeginTime">开始时间</param>
  /// <param name="EndTime">结束时间</param>
  void LogSQLTime(string SQL, string conn, DateTime BeginTime, DateTime EndTime, DataTable dt);

  /// <summary>
  /// 记录SQL时间
  /// </summary>
  /// <param name="SQL">Sql 语句</param>
  /// <param name="conn">连接</param>
  /// <param name="BeginTime">开始时间</param>
  /// <param name="EndTime">结束时间</param>
  void LogSQLTime(string SQL, string conn, DateTime BeginTime, DateTime EndTime, DataSet ds);
 }
}
