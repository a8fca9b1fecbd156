// Stand-in for the maker's backend: rooms, repair records, photos and login over HTTP, repair pushes over TCP.
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class ServerApp
{
    static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>Starts the server on 127.0.0.1 (HTTP on httpPort, pushes on socketPort); StopAsync frees both.</summary>
    public static WebApplication Start(int httpPort, int socketPort, string dataFile = null)
    {
        dataFile ??= Path.Combine(AppContext.BaseDirectory, "data.json");
        JsonObject data = JsonNode.Parse(File.ReadAllText(dataFile), null,
            new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
        JsonArray rooms = data["rooms"].AsArray(), repairs = data["repairs"].AsArray();
        JsonArray accounts = data["accounts"].AsArray(), photos = data["photos"].AsArray();
        object gate = new object();

        WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls("http://127.0.0.1:" + httpPort);
        WebApplication app = builder.Build();
        RepairPush push = new RepairPush(socketPort);
        app.Lifetime.ApplicationStopping.Register(push.Stop);

        app.MapPost("/CK/Rooms/Index", async (HttpRequest req, string handler) =>
        {
            JsonObject body = await readBody(req);
            lock (gate)
            {
                if (handler == "Rooms")
                    return reply(0, "", rooms);
                if (handler == "UpdateRoomInfo")
                {
                    int i = indexOf(rooms, "ID", body["ID"]);
                    if (i < 0)
                        return reply(1, "房间不存在", null);
                    rooms[i] = body;
                    return reply(0, "", body);
                }
                return Results.NotFound();
            }
        });

        app.MapPost("/CK/RepairInfos/Index", async (HttpRequest req, string handler) =>
        {
            JsonObject body = await readBody(req);
            lock (gate)
            {
                if (handler == "RequestList")
                    return reply(0, "", repairs);
                if (handler == "RequestListForRoom")
                {
                    var ids = rooms.Where(r => same(r["dwLouCeng"], body["dwLouCeng"]) && same(r["dwShiHao"], body["dwShiHao"]))
                        .Select(r => r["ID"]).ToList();
                    return reply(0, "", new JsonArray(repairs.Where(p => ids.Any(id => same(id, p["iRoomID"]))).Select(p => p.DeepClone()).ToArray()));
                }
                if (handler == "UpdateRepairInfo")
                {
                    int i = indexOf(repairs, "ID", body["ID"]);
                    if (i < 0)
                        return reply(1, "维修记录不存在", null);
                    bool changed = !same(repairs[i]["state"], body["state"]);
                    repairs[i] = body;
                    if (changed)
                        push.Send(2, 1, Encoding.UTF8.GetBytes(body.ToJsonString(jsonOptions)));
                    return reply(0, "", body);
                }
                return Results.NotFound();
            }
        });

        // 报修照片 (iType 1) 与完成照片 (iType 2)
        app.MapGet("/CK/RepairInfos/Index", (string handler, int id, int iType) =>
        {
            lock (gate)
            {
                JsonNode photo = photos.FirstOrDefault(p => (int)p["id"] == id && (int)p["iType"] == iType);
                if (handler != "Image" || photo == null)
                    return Results.NotFound();
                return Results.File(Convert.FromBase64String((string)photo["png"]), "image/png");
            }
        });

        app.MapPost("/CK/Accounts/Index", async (HttpRequest req, string handler) =>
        {
            JsonObject body = await readBody(req);
            lock (gate)
            {
                JsonNode account = accounts.FirstOrDefault(a => handler == "Login"
                    && same(a["strAccount"], body["strAccount"]) && same(a["strPassword"], body["strPassword"]));
                if (account == null)
                    return reply(1, "账号或密码错误", null);
                JsonObject ret = account.DeepClone().AsObject();
                ret.Remove("strPassword");
                return reply(0, "", ret);
            }
        });

        app.StartAsync().GetAwaiter().GetResult();
        push.Start();
        return app;
    }

    static async Task<JsonObject> readBody(HttpRequest req)
    {
        string text = await new StreamReader(req.Body).ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
    }

    static bool same(JsonNode a, JsonNode b)
    {
        return JsonNode.DeepEquals(a, b);
    }

    static int indexOf(JsonArray list, string key, JsonNode value)
    {
        for (int i = 0; i < list.Count; i++)
            if (same(list[i][key], value))
                return i;
        return -1;
    }

    // CMD_HTTP { iErrCode, strMsg, strJsonContent }
    static IResult reply(int code, string msg, JsonNode content)
    {
        JsonObject cmd = new JsonObject { ["iErrCode"] = code, ["strMsg"] = msg, ["strJsonContent"] = content?.ToJsonString(jsonOptions) ?? "" };
        return Results.Text(cmd.ToJsonString(jsonOptions), "application/json", Encoding.UTF8);
    }
}
