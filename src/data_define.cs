/*
 * Shared static data and HTTP calls: a lazily loaded room list, room updates, repair record
 * queries and floor ranges per room type. The first read of listData starts an asynchronous GET
 * that replaces the list when it succeeds. Until then readers see the empty list. The other calls
 * run their callbacks only when iErrCode is 0, and callers get no signal when a request fails.
 */
using CKGY.Models;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DATA_DEFINE
{
    #region 公共flag
    /// <summary>
    /// Reads the environment variable on every access, with a fixed root as the fallback. The
    /// static URL fields below are built once when the type is initialised, so they keep whatever
    /// root was current at that moment.
    /// </summary>
    public static string strUrlRoot
    {
        get { return Environment.GetEnvironmentVariable("CKGY_URL_ROOT") ?? "http://rooms.example:10001"; }
    }
    #endregion

    #region 户型展示
    /// <summary>
    /// 网址路径
    /// </summary>
    public static string strUrlGetRooms = strUrlRoot + "/CK/Rooms/Index?handler=Rooms"; // 后台楼栋号名生成

    /// <summary>
    /// 更新创客信息请求
    /// </summary>
    public static string strUrlUpdateRoomInfo = strUrlRoot + "/CK/Rooms/Index?handler=UpdateRoomInfo";
    private static List<Room> _listData = new List<Room>();
    /// <summary>
    /// Returns at once even when this access starts the load, so the first reads get the empty
    /// list.
    /// </summary>
    public static List<Room> listData
    {
        get
        {
            if (_listData.Count == 0)  
                initData();
            return _listData;
        } 
    }
    public static void initData()
    {
        // The guard checks only the count. Until a response arrives, each call sends another
        // request, and a failed response leaves the list empty, so the next access tries again.
        if (_listData.Count == 0)
        {
            // Registers both key strings with HttpHelper before the request is sent.
            HttpHelper.setPublicKey("<RSAKeyValue><Modulus>szvONm62K963RGhoUHXaZVvLJ3BTNWQzIuPTobR4ePEpJPWKyjNdomtpXi+Mr0USv2ei0s7Wvyrq1xrXsqTRRLt3Jhj4GULXfp7O47KULtpdGvqUt3qlrfmlDwesNZiZK4x5k3qru3g4yjYZGecHlcjT7/MBU3ItgqpaejIEgr0CDdY28N4W1R7qoVYGYYDYoFqdzd7taWMhqpc1qntNm5BTDimvQ+SczfjJCJSTJarB5v+QKdorXFCBM+/b+em8sjb4bBz4pGgBy1S94Nx6cKgJrC5xHGJB6oVG7NAkPLA4DzpIZKCv5xUObkGPyGa/6VqjNyaLR+Eb9By8NmYg2w==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            HttpHelper.setPrivateKey("<RSAKeyValue>YOUR_PRIVATE_KEY_HERE</RSAKeyValue>");
            PPPHttp.get(strUrlGetRooms, new Dictionary<string, string>(), (ret) =>
            {
                if (ret.iErrCode == 0)
                {
                    // Assigns a new list object, so a reference to the old list taken before this
                    // point stays empty.
                    _listData = JsonMapper.ToObject<List<Room>>(ret.strJsonContent);
                }
                PPP.pppShow(false, "init data:" + strUrlGetRooms + " count:" + _listData.Count);
            });
        }
    }
    /// <summary>
    /// Linear search that returns the first room with matching floor and room number, or null. A
    /// match is impossible while the list is still loading.
    /// </summary>
    public static Room getItem(uint dwLouCeng,uint dwShiHao)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].dwLouCeng == dwLouCeng && listData[i].dwShiHao == dwShiHao)
                return listData[i];
        }
        return null;
    }

    public static Room dataHouse = new Room();
    public static Room dataHouseBiJiao = new Room();


    /// <summary>
    /// On success, the list entry with the same ID is replaced by itemCopy itself, so the list then
    /// holds the caller's object. If no ID matches, the list is unchanged but actSuccess still
    /// runs. On failure, neither happens.
    /// </summary>
    public static void updateRoomInfo(Room itemCopy,Action actSuccess)
    {
        PPPHttp.get(strUrlUpdateRoomInfo, itemCopy, (ret) =>
        {
            if (ret.iErrCode == 0)
            {   // 成功
                for (int i = 0; i < listData.Count; i++)
                {
                    if (listData[i].ID == itemCopy.ID)
                    {   // 替换
                        listData[i] = itemCopy;
                        break;
                    }
                }
                if (actSuccess != null)
                    actSuccess();
            }
        });
    }

    /// <summary>
    /// Maps a room type to an inclusive floor range. For example, REN_CAI_GONG_YU gives 7 to 16. An
    /// unknown type gives 0 to 0, and a null type throws on Equals.
    /// </summary>
    public static void getMinMaxLouCeng(string type, out uint dwMin, out uint dwMax)
    {
        dwMin = dwMax = 0;
        if (type.Equals(ROOM_TYPE.CHUANG_KE_GONG_YU))
        {
            dwMin = 3;dwMax = 6;
        }
        else if (type.Equals(ROOM_TYPE.REN_CAI_GONG_YU))
        {
            dwMin = 7;dwMax = 16;
        }
        else if (type.Equals(ROOM_TYPE.ZONG_CAI_GONG_YU))
        {
            dwMin = 17;dwMax = 22;
        }
        else if (type.Equals(ROOM_TYPE.FU_WU_SHI_ZONG_CAI_GONG_YU))
        {
            dwMin = 23;dwMax = 32;
        }
    }
    #endregion

    #region 维修记录
    public static string strUrlRepairRequestList = strUrlRoot + "/CK/RepairInfos/Index?handler=RequestList";
    public static string strUrlRepairImage = strUrlRoot + "/CK/RepairInfos/Index?handler=Image";
    public static string strUrlUpdateRepairInfo = strUrlRoot + "/CK/RepairInfos/Index?handler=UpdateRepairInfo";
    /// <summary>
    /// Sends no parameters and calls act with the parsed list only when iErrCode is 0.
    /// </summary>
    public static void getRepairRequestList(Action<List<RepairInfo>> act)
    {
        PPPHttp.get(strUrlRepairRequestList, null, (info) =>
        {
            if (info.iErrCode == 0)
            {
                List<RepairInfo> listResult = JsonMapper.ToObject<List<RepairInfo>>(info.strJsonContent);
                if (act != null)
                    act(listResult);
            }
        });
    }
    public static void updateRepairInfo(RepairInfo info, Action<CMD_HTTP> act)
    {
        // On success the callback receives the raw response instead of a parsed list.
        PPPHttp.get(strUrlUpdateRepairInfo, info, (ret) =>
        {
            if (ret.iErrCode == 0)
            {
                if (act != null)
                    act(ret);
            }
        });
    }
    #endregion

    #region 查看每间房的维修
    /// <summary>
    /// Request body that identifies a room by floor and room number.
    /// </summary>
    public class CMD_RequestListForRoom { public uint dwLouCeng, dwShiHao; }
    public static string strUrlRequestListForRoom = strUrlRoot + "/CK/RepairInfos/index?handler=RequestListForRoom";
    public static void getRequestListForRoom(CMD_RequestListForRoom info, Action<List<RepairInfo>> act)
    {
        PPPHttp.get(strUrlRequestListForRoom, info, (ret) =>
        {
            if (ret.iErrCode == 0)
            {
                List<RepairInfo> listResult = JsonMapper.ToObject<List<RepairInfo>>(ret.strJsonContent);
                if (act != null)
                    act(listResult);
            }
        });
    }
    #endregion
}
