// Stand-in for the game's server (outside code, not available here);
// serves tables the host loads from JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Sfs2X.Entities.Data;

public static class GameServer
{
    /// <summary>Tables by name; keyed tables as "ratings.2".</summary>
    private static Dictionary<string, ISFSArray> tables = new();

    public static void Load(string json)
    {
        tables = new();
        using JsonDocument doc = JsonDocument.Parse(json);
        foreach (JsonProperty t in doc.RootElement.EnumerateObject())
        {
            if (t.Value.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty sub in t.Value.EnumerateObject())
                {
                    tables[t.Name + "." + sub.Name] = ToArray(sub.Value);
                }
            }
            else
            {
                tables[t.Name] = ToArray(t.Value);
            }
        }
    }

    public static ISFSObject Handle(string cmd, ISFSObject data)
    {
        data ??= new SFSObject();
        Console.WriteLine("server <- " + cmd + " " + data);
        switch (cmd)
        {
            case "ratings.get": return Rows(data, "type", "rows", "ratings");
            case "friends.ratings": return Rows(data, "type", "rows", "friends_ratings");
            case "squad.ratings": return Rows(data, "type", "squads", "squad_ratings");
            case "merc.rating": return Rows(data, "league", "rows", "merc_ratings");
            case "cup.ratings": return Reply("rows", Table("cup_ratings"));
            case "merc.mercs": return Reply("rows", Table("my_mercs"));
            case "merc.contracts": return Reply("rows", Table("contracts"));
            case "squad.search": return SearchSquads(data.GetUtfString("text") ?? "", data.GetBool("by_name"));
            case "friend.search":
                SFSObject found = new SFSObject();
                found.PutBool("found", User(data.GetLong("user_id")) != null);
                return found;
            case "profile.get": return Profile(data.GetLong("user_id"));
            case "merc.hire":
                Hire(data.GetLong("merc_id"), data.GetBool("squad_cup"));
                return null;
            default: return null;
        }
    }

    private static ISFSObject Rows(ISFSObject data, string param, string key, string table)
    {
        int n = data.GetInt(param);
        SFSObject reply = new SFSObject();
        reply.PutInt(param, n);
        reply.PutSFSArray(key, Table(table + "." + n));
        return reply;
    }

    private static SFSObject Reply(string key, ISFSArray rows)
    {
        SFSObject reply = new SFSObject();
        reply.PutSFSArray(key, rows);
        return reply;
    }

    private static ISFSArray Table(string name)
    {
        if (!tables.TryGetValue(name, out ISFSArray rows))
        {
            tables[name] = rows = new SFSArray();
        }
        return rows;
    }

    private static IEnumerable<ISFSObject> Each(string table)
    {
        ISFSArray rows = Table(table);
        return Enumerable.Range(0, rows.Size()).Select(rows.GetSFSObject);
    }

    private static SFSObject User(long id)
    {
        return (SFSObject)Each("users").FirstOrDefault(u => u.GetLong("user_id") == id);
    }

    private static ISFSObject SearchSquads(string text, bool byName)
    {
        SFSArray found = new SFSArray();
        foreach (ISFSObject s in Each("squads").Where(s => byName
            ? (s.GetUtfString("name") ?? "").Contains(text, StringComparison.OrdinalIgnoreCase)
            : s.GetInt("status") == 1))
        {
            found.AddSFSObject(s);
        }
        return Reply("squads", found);
    }

    private static ISFSObject Profile(long id)
    {
        SFSObject user = User(id);
        if (user == null)
        {
            return null;
        }
        SFSObject reply = new SFSObject();
        foreach (string key in new[] { "user_id", "is_merc_active", "merc_league", "rankpoints", "squad_id" })
        {
            if (user.ContainsKey(key))
            {
                reply[key] = user[key];
            }
        }
        return reply;
    }

    private static void Hire(long mercId, bool squadCup)
    {
        SFSObject user = User(mercId);
        if (user == null)
        {
            return; // unknown merc: refused
        }
        long id = Each("my_mercs").Concat(Each("contracts")).Select(c => c.GetLong("id")).DefaultIfEmpty(0).Max() + 1;
        ISFSArray leagues = Table("merc_leagues");
        int league = user.GetInt("merc_league");
        ISFSObject terms = league >= 0 && league < leagues.Size() ? leagues.GetSFSObject(league) : new SFSObject();
        SFSObject c = new SFSObject();
        c.PutLong("id", id);
        c.PutLong("merc_id", mercId);
        c.PutInt("result", 0);
        c.PutLong("start", DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        c.PutInt("end", 0);
        c.PutInt("progress", 0);
        c.PutLong("goal", terms.GetLong("points"));
        c.PutLong("cost", terms.GetLong("cost"));
        c.PutInt("next_contract", 0);
        c.PutInt("squad_cup", squadCup ? 1 : 0);
        foreach (string k in new[] { "id", "name", "flag_id", "avatar_id", "rankpoints" })
        {
            c["employer_" + k] = user[k == "id" ? "user_id" : k];
        }
        Table("my_mercs").AddSFSObject(c);
    }

    private static ISFSArray ToArray(JsonElement json)
    {
        SFSArray rows = new SFSArray();
        if (json.ValueKind == JsonValueKind.Array)
        {
            foreach (JsonElement row in json.EnumerateArray())
            {
                rows.AddSFSObject(ToObject(row));
            }
        }
        return rows;
    }

    private static SFSObject ToObject(JsonElement json)
    {
        SFSObject o = new SFSObject();
        foreach (JsonProperty p in json.EnumerateObject())
        {
            JsonElement v = p.Value;
            switch (v.ValueKind)
            {
                case JsonValueKind.Number when v.TryGetInt32(out int i):
                    o.PutInt(p.Name, i);
                    break;
                case JsonValueKind.Number when v.TryGetInt64(out long l):
                    o.PutLong(p.Name, l);
                    break;
                case JsonValueKind.Number:
                    o.PutFloat(p.Name, v.GetSingle());
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    o.PutBool(p.Name, v.GetBoolean());
                    break;
                case JsonValueKind.String:
                    o.PutUtfString(p.Name, v.GetString());
                    break;
                case JsonValueKind.Array:
                    if (v.EnumerateArray().Any(e => e.ValueKind == JsonValueKind.Object))
                    {
                        o.PutSFSArray(p.Name, ToArray(v));
                    }
                    else
                    {
                        o.PutIntArray(p.Name, v.EnumerateArray().Select(e => (int)e.GetDouble()).ToArray());
                    }
                    break;
            }
        }
        return o;
    }
}
