/// <summary>
/// 服务器应答: iErrCode 0 为成功, strJsonContent 为数据的 JSON
/// </summary>
public class CMD_HTTP
{
    public int iErrCode;
    public string strMsg;
    public string strJsonContent;
}
