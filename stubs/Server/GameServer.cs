// Stand-in for the game's HTTP server, which cannot be had here.
// Answers the client's form posts with the same action_key/action_data entries, kept in memory only.

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace Server
{
    public class GameServer : IDisposable
    {
        private static readonly string[] configNames =
        {
            "CONFIG_GAME", "CONFIG_MAP", "CONFIG_SLOT_TIMER", "CONFIG_DAILY_REWARD",
            "CONFIG_AD_CONFIG_BOTTOM_NATIVE", "CONFIG_AD_CONFIG_HALF_NEW_NATIVE",
            "CONFIG_AD_CONFIG_NORMAL_VIDEO", "CONFIG_AD_CONFIG_REWARD_VIEDO", "CONFIG_AD_CONFIG_SPLASH",
        };

        private static readonly string[] buildingTypes = { "a", "b", "c", "d", "e" };

        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        private const int maxBuildingLevel = 7;
        private const int maxStoleCount = 3;

        private readonly object stateLock = new object();
        private readonly Random random;
        private readonly JsonObject data;
        private readonly HttpListener listener = new HttpListener();
        private Thread thread;
        private long nextUserId = 1;

        public GameServer(int port, int seed)
        {
            random = new Random(seed);
            Url = "http://127.0.0.1:" + port + "/";
            Players = new Dictionary<long, PlayerState>();
            string path = Path.Combine(AppContext.BaseDirectory, "server_data.json");
            data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
        }

        public string Url { get; }

        public Dictionary<long, PlayerState> Players { get; }

        public void Start()
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Server port [seed]");
                return;
            }
            int port = int.Parse(args[0], CultureInfo.InvariantCulture);
            int seed = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 1;
            GameServer server = new GameServer(port, seed);
            server.Start();
            Console.WriteLine("game server on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception)
                {
                    // the client went away or the listener stopped; go on with the next request
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            string route = context.Request.Url.AbsolutePath.Trim('/');

            JsonNode answer;
            lock (stateLock)
            {
                if (route == "version")
                {
                    answer = new JsonObject
                    {
                        ["customer_protocol_name"] = data["customer_protocol_name"].DeepClone(),
                        ["customer_protocol"] = data["customer_protocol"].DeepClone(),
                        ["customer_secret_protocol_name"] = data["customer_secret_protocol_name"].DeepClone(),
                        ["customer_secret_protocol"] = data["customer_secret_protocol"].DeepClone(),
                    };
                }
                else if (route == "api")
                {
                    try
                    {
                        answer = Dispatch(form);
                    }
                    catch (Exception)
                    {
                        answer = Error("服务器错误");
                    }
                }
                else
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
            }

            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString(jsonOptions));
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JsonArray Dispatch(NameValueCollection form)
        {
            string name = (form["module"] ?? "") + "/" + (form["action"] ?? "");
            if (name == "User/login")
            {
                return Login(form);
            }

            PlayerState player;
            if (!long.TryParse(form["user_id"], out long userId) || !Players.TryGetValue(userId, out player))
            {
                return Error("请先登录");
            }

            switch (name)
            {
                case "Service/update": return Entries(Entry("DATA_GAME_SYSTEM_INFO", SystemInfo()));
                case "Slot/result": return SlotResult(player, form);
                case "Slot/enemy": return SlotEnemy(player, form);
                case "Slot/rank": return Rank();
                case "Slot/reconvertSpin": return ReconvertSpin(player);
                case "Buildings/upBuildings": return UpBuildings(player, form);
                case "User/daily_sign": return DailySign(player);
                case "User/id_valide": return IdValide(player, form);
                default: return Error("未知的请求");
            }
        }

        // ---- actions ----

        private JsonArray Login(NameValueCollection form)
        {
            string platformUid = form["platform_uid"];
            PlayerState player = Players.Values.FirstOrDefault(p => p.platform_uid == platformUid);
            if (player == null)
            {
                long now = Now();
                player = new PlayerState();
                player.user_id = nextUserId++;
                player.platform_uid = platformUid;
                player.user_name = "玩家" + player.user_id;
                player.pass_key = NewPassKey();
                player.gold = DataLong("new_player_gold");
                player.reward_power = DataLong("reward_power");
                player.wheel_next_time = now + DataLong("wheel_cooldown_seconds");
                player.user_spins = FullSpin();
                player.convert_time = now;
                Players[player.user_id] = player;
            }

            JsonArray answer = Entries(
                Entry("DATA_USER", UserData(player)),
                Entry("DATA_USER_SESSION", SessionData(player)),
                Entry("DATA_USER_SLOT_INFO", SlotData(player)),
                Entry("DATA_USER_BUILDING_INFO", BuildingData(player)),
                Entry("DATA_GAME_SYSTEM_INFO", SystemInfo()));
            foreach (string configName in configNames)
            {
                foreach (JsonNode row in Config(configName))
                {
                    answer.Add(Entry(configName, row.DeepClone()));
                }
            }
            return answer;
        }

        private JsonArray SlotResult(PlayerState player, NameValueCollection form)
        {
            int level = ParseInt(form["spin_level"], 1);
            if (player.user_spins < level)
            {
                return Error("体力不足");
            }
            if (player.user_spins >= FullSpin())
            {
                player.convert_time = Now();
            }
            player.user_spins -= level;

            int[] symbols = new int[9];
            for (int i = 0; i < symbols.Length; i++)
            {
                symbols[i] = random.Next(1, 7);
            }
            long reward = 0;
            for (int row = 0; row < 3; row++)
            {
                int a = symbols[row * 3];
                int b = symbols[row * 3 + 1];
                int c = symbols[row * 3 + 2];
                if (a == b && b == c)
                {
                    reward += 1000L * a * level;
                }
                else if (a == b || a == c)
                {
                    reward += 100L * a * level;
                }
                else if (b == c)
                {
                    reward += 100L * b * level;
                }
            }
            player.last_reward_gold = reward;
            player.gold += reward;
            player.last_result = "[" + string.Join(",", symbols) + "]";

            if (symbols.Count(s => s == 5) >= 3)
            {
                player.slot_status = "attack";
            }
            else if (symbols.Count(s => s == 6) >= 3)
            {
                player.slot_status = "stole";
                player.enemy_stole_seats = "{}";
                player.enemy_stole_count = 0;
            }
            return Entries(Entry("DATA_USER", UserData(player)), Entry("DATA_USER_SLOT_INFO", SlotData(player)));
        }

        private JsonArray SlotEnemy(PlayerState player, NameValueCollection form)
        {
            string type = form["type"] ?? "";
            if (type == "" || type != player.slot_status)
            {
                return Error("没有可以进行的行动");
            }
            long attackGold = 0;
            long stoleGold = 0;
            if (type == "attack")
            {
                attackGold = random.Next(2000, 5001);
                player.gold += attackGold;
                player.slot_status = "";
            }
            else
            {
                int seat = ParseInt(form["seat"], 0);
                stoleGold = random.Next(1000, 3001);
                player.gold += stoleGold;
                JsonObject seats = player.enemy_stole_seats == ""
                    ? new JsonObject()
                    : JsonNode.Parse(player.enemy_stole_seats).AsObject();
                seats[seat.ToString(CultureInfo.InvariantCulture)] = stoleGold;
                player.enemy_stole_seats = seats.ToJsonString();
                player.enemy_stole_count += 1;
                if (player.enemy_stole_count >= maxStoleCount)
                {
                    player.slot_status = "";
                }
            }
            JsonObject result = new JsonObject
            {
                ["attack_reward_gold"] = attackGold,
                ["stole_reward_gold"] = stoleGold,
                ["attack_succ"] = type == "attack" ? 1 : 0,
                ["stole_succ"] = type == "stole" ? 1 : 0,
            };
            return Entries(
                Entry("DATA_ENEMY_ACTION_RESULT", result),
                Entry("DATA_USER", UserData(player)),
                Entry("DATA_USER_SLOT_INFO", SlotData(player)));
        }

        private JsonArray Rank()
        {
            JsonArray rewards = data["rank_rewards"].AsArray();
            int timeKey = int.Parse(DayKey(DateTime.Now), CultureInfo.InvariantCulture);
            List<PlayerState> sorted = Players.Values
                .OrderByDescending(p => p.gold)
                .ThenBy(p => p.user_id)
                .ToList();
            JsonArray answer = new JsonArray();
            for (int i = 0; i < sorted.Count; i++)
            {
                PlayerState p = sorted[i];
                string reward = rewards.Count == 0 ? "" : rewards[Math.Min(i, rewards.Count - 1)].ToString();
                answer.Add(Entry("DATA_RANK", new JsonObject
                {
                    ["id"] = p.user_id,
                    ["user_id"] = p.user_id,
                    ["time_key"] = timeKey,
                    ["score"] = p.gold,
                    ["rank_index"] = i + 1,
                    ["reward_item"] = reward,
                    ["user_name"] = p.user_name,
                    ["head_url"] = "",
                }));
            }
            return answer;
        }

        private JsonArray ReconvertSpin(PlayerState player)
        {
            long minutes = NodeLong(ConfigRow("CONFIG_GAME", 4)["value"]);
            long per = NodeLong(ConfigRow("CONFIG_GAME", 5)["value"]);
            long now = Now();
            long restored = (now - player.convert_time) / 60 / minutes * per;
            restored = Math.Min(restored, FullSpin() - player.user_spins);
            player.user_spins += restored;
            player.convert_time = now;
            return Entries(Entry("DATA_USER_SLOT_INFO", SlotData(player)));
        }

        private JsonArray UpBuildings(PlayerState player, NameValueCollection form)
        {
            string type = form["building_type"];
            JsonObject city = ConfigRow("CONFIG_MAP", player.city_id);
            int level = player.GetLevel(type);
            if (level >= maxBuildingLevel)
            {
                return Error("已经满级");
            }
            long price = NodeLong(city["building" + type + "_price"]);
            if (player.gold < price)
            {
                return Error("金币不足");
            }
            player.gold -= price;
            player.SetLevel(type, level + 1);
            bool allFull = buildingTypes.All(t => player.GetLevel(t) >= maxBuildingLevel);
            if (allFull && ConfigRow("CONFIG_MAP", player.city_id + 1) != null)
            {
                player.city_id += 1;
                foreach (string t in buildingTypes)
                {
                    player.SetLevel(t, 0);
                }
            }
            return Entries(Entry("DATA_USER", UserData(player)), Entry("DATA_USER_BUILDING_INFO", BuildingData(player)));
        }

        private JsonArray DailySign(PlayerState player)
        {
            string today = DayKey(DateTime.Now);
            string yesterday = DayKey(DateTime.Now.AddDays(-1));
            if (player.daily_time_key == today)
            {
                return Error("今天已经签到过了");
            }
            player.daily_mark = (player.daily_time_key == yesterday && player.daily_mark < 7) ? player.daily_mark + 1 : 1;
            player.daily_time_key = today;

            JsonNode row = Config("CONFIG_DAILY_REWARD").FirstOrDefault(r => NodeLong(r["keep_day"]) == player.daily_mark);
            string items = row == null ? "" : row["items"].ToString();
            foreach (string item in items.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split(':');
                if (parts[0] == "gold")
                {
                    player.gold += long.Parse(parts[1], CultureInfo.InvariantCulture);
                }
            }
            return Entries(Entry("DATA_USER", UserData(player)), Entry("DATA_USER_SLOT_INFO", SlotData(player)));
        }

        private JsonArray IdValide(PlayerState player, NameValueCollection form)
        {
            string idName = form["id_name"] ?? "";
            string idNumber = form["id_number"] ?? "";
            if (idName == "" || idNumber == "")
            {
                return Error("请输入正确的姓名和身份证号");
            }
            player.id_name = idName;
            player.id_number = idNumber;
            return Entries(Entry("DATA_USER", UserData(player)));
        }

        // ---- answer entries ----

        private JsonObject UserData(PlayerState p)
        {
            return new JsonObject
            {
                ["user_id"] = p.user_id,
                ["user_name"] = p.user_name,
                ["gold"] = p.gold,
                ["reward_power"] = p.reward_power,
                ["platform_uid"] = p.platform_uid,
                ["head_url"] = "",
                ["id_name"] = p.id_name,
                ["id_number"] = p.id_number,
                ["daily_mark"] = p.daily_mark,
                ["daily_time_key"] = p.daily_time_key,
                ["wheel_next_time"] = p.wheel_next_time,
            };
        }

        private JsonObject SessionData(PlayerState p)
        {
            return new JsonObject
            {
                ["user_id"] = p.user_id,
                ["user_name"] = p.user_name,
                ["pass_key"] = p.pass_key,
                ["up_time"] = Now(),
                ["open_date"] = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            };
        }

        private JsonObject SlotData(PlayerState p)
        {
            return new JsonObject
            {
                ["user_id"] = p.user_id,
                ["user_spins"] = p.user_spins,
                ["slot_status"] = p.slot_status,
                ["last_reward_gold"] = p.last_reward_gold,
                ["last_result"] = p.last_result,
                ["enemy_stole_count"] = p.enemy_stole_count,
                ["enemy_stole_seats"] = p.enemy_stole_seats,
                ["convert_time"] = p.convert_time,
            };
        }

        private JsonObject BuildingData(PlayerState p)
        {
            JsonObject city = ConfigRow("CONFIG_MAP", p.city_id);
            JsonObject result = new JsonObject
            {
                ["id"] = p.user_id,
                ["user_id"] = p.user_id,
                ["city_id"] = p.city_id,
            };
            foreach (string t in buildingTypes)
            {
                result["building_seat_level_" + t] = p.GetLevel(t);
            }
            foreach (string t in buildingTypes)
            {
                result["next_spend_" + t] = city == null ? 0 : NodeLong(city["building" + t + "_price"]);
            }
            return result;
        }

        private JsonObject SystemInfo()
        {
            return new JsonObject
            {
                ["server_time"] = Now(),
                ["full_spin"] = FullSpin(),
            };
        }

        private static JsonObject Entry(string key, JsonNode value)
        {
            return new JsonObject { ["action_key"] = key, ["action_data"] = value };
        }

        private static JsonArray Entries(params JsonNode[] entries)
        {
            return new JsonArray(entries);
        }

        private static JsonArray Error(string message)
        {
            return Entries(Entry("error_msg", message));
        }

        // ---- helpers ----

        private IEnumerable<JsonNode> Config(string name)
        {
            JsonArray rows = data["configs"]?[name] as JsonArray;
            return rows == null ? Enumerable.Empty<JsonNode>() : rows;
        }

        private JsonObject ConfigRow(string name, long id)
        {
            return Config(name).FirstOrDefault(r => NodeLong(r["Id"]) == id) as JsonObject;
        }

        private long DataLong(string key)
        {
            return NodeLong(data[key]);
        }

        private long FullSpin()
        {
            return DataLong("full_spin");
        }

        private static long NodeLong(JsonNode node)
        {
            if (node == null)
            {
                return 0;
            }
            return long.TryParse(node.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : 0;
        }

        private static int ParseInt(string text, int fallback)
        {
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : fallback;
        }

        private string NewPassKey()
        {
            byte[] bytes = new byte[8];
            random.NextBytes(bytes);
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static string DayKey(DateTime day)
        {
            return day.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
