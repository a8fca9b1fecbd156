/*
 * Plain data that accountLogin fills from the login reply's JSON content.
 */
namespace CKGY.Models
{
    /// <summary>
    /// 登录成功后服务器返回的账号
    /// </summary>
    public class Account
    {
        public int ID;
        public string strAccount;
        public string strName;
    }
}
