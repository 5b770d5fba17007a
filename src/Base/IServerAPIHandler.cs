using System.Web;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace BelleRia.Base {
    /// <summary>
    /// 处理业务时使用到的接口
    /// </summary>
    public interface IServerAPIHandler {
        /// <summary>
        /// 处理业务时的登录用户ID
        /// </summary>
        int UserID { get; set; }
    }
}
