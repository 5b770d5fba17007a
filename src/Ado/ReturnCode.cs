/*
 * Both properties are settable; BusinessBase.submit, for one, replaces a read's Code with its row
 * count.
 */
namespace BelleRia.Ado
{
    /// <summary>
    /// 数据库操作的结果:Code 小于等于 0 为失败,Summary 为说明或错误信息
    /// </summary>
    public class ReturnCode
    {
        public ReturnCode(int code, string summary)
        {
            Code = code;
            Summary = summary;
        }

        public int Code { get; set; }

        public string Summary { get; set; }
    }
}
