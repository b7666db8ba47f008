/*
 * Turns the game's requests into named commands with an SFSObject payload, sent through
 * SocketServer.Instance, and turns replies back into C# events. OnExtensionResponse is given a
 * command name and the reply data. It picks an event by the command and, for ratings, by the type
 * the reply echoes, converting squad and cup rows into lists first. Listeners subscribe on the
 * shared Instance before sending, since a reply reaches only the handlers present when it arrives.
 * Profile replies are written into PlayerProfile before their event fires.
 */
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The game's requests to the server, and the events its replies raise.
/// </summary>
public class SocketServerLink
{
    /// <summary>
    /// One shared instance: listeners subscribe to it and replies are raised on it.
    /// </summary>
    public static readonly SocketServerLink Instance = new SocketServerLink();

    public event Action<ISFSArray> OnGetWeekRatings;
    public event Action<ISFSArray> OnGetAllTimeRatings;
    public event Action<ISFSArray> OnGetLeagueRatings;
    public event Action<ISFSArray> OnGetRegionRatings;
    public event Action<ISFSArray> OnGetChampionRatings;
    public event Action<ISFSArray> OnGetFriendsWeekRatings;
    public event Action<ISFSArray> OnGetFriendsAllTimeRatings;
    public event Action<List<Squad>> OnSquadRatingsWeek;
    public event Action<List<Squad>> OnSquadRatingsAllTime;
    public event Action<List<Squad>> OnSquadRatingsChampion;
    public event Action<List<Squad>> OnSquadRatingsTournament;
    public event Action<List<Squad>> OnSquadSearchOk;
    public event Action<List<CupRating>> OnGetCupRatings;
    public event Action<ISFSArray> OnGetMercRatings;
    public event Action<ISFSArray> OnGetMyMercs;
    public event Action<ISFSArray> OnGetMercsContracts;
    public event Action OnPlayerProfileReceived;

    /// <summary>
    /// A field, not an event: a caller replaces the handler with its own.
    /// </summary>
    public Action<bool> OnFriendSearchOk;

    public void GetRatings(int type)
    {
        // The type is sent as "type"; the reply echoes it, and OnExtensionResponse picks the event
        // from it.
        Send("ratings.get", "type", type);
    }

    public void FriendsGetRatings(int type)
    {
        Send("friends.ratings", "type", type);
    }

    public void SquadGetRatings(int type)
    {
        Send("squad.ratings", "type", type);
    }

    public void SquadSearch(string text, bool byName)
    {
        var data = new SFSObject();
        data.PutUtfString("text", text);
        data.PutBool("by_name", byName);
        SocketServer.Instance.Send("squad.search", data);
    }

    public void CupGetRatings()
    {
        SocketServer.Instance.Send("cup.ratings", new SFSObject());
    }

    public void MercGetRating(int league)
    {
        // The league is sent as "league"; a merc rating reply always raises OnGetMercRatings,
        // whatever the league.
        Send("merc.rating", "league", league);
    }

    public void MercGetMercs()
    {
        SocketServer.Instance.Send("merc.mercs", new SFSObject());
    }

    public void MercGetContracts()
    {
        SocketServer.Instance.Send("merc.contracts", new SFSObject());
    }

    public void MercHire(int mercId, bool squadCup)
    {
        var data = new SFSObject();
        data.PutInt("merc_id", mercId);
        data.PutBool("squad_cup", squadCup);
        SocketServer.Instance.Send("merc.hire", data);
    }

    public void MercProlongContract(int contractId)
    {
        Send("merc.prolong", "contract_id", contractId);
    }

    public void FriendSearch(int userId)
    {
        Send("friend.search", "user_id", userId);
    }

    public void GetPlayerProfile(long userId)
    {
        var data = new SFSObject();
        data.PutLong("user_id", userId);
        SocketServer.Instance.Send("profile.get", data);
    }

    public void ResetProgress()
    {
        SocketServer.Instance.Send("progress.reset", new SFSObject());
    }

    /// <summary>
    /// Wraps one int parameter in a fresh SFSObject, for the commands that take just one.
    /// </summary>
    private static void Send(string cmd, string key, int value)
    {
        var data = new SFSObject();
        data.PutInt(key, value);
        SocketServer.Instance.Send(cmd, data);
    }

    /// <summary>
    /// Raises the event of a reply; the type of a rating picks its event.
    /// </summary>
    public void OnExtensionResponse(string cmd, ISFSObject data)
    {
        // type is read for every reply, but only the three rating commands use it.
        int type = data.GetInt("type");
        // A command not listed here raises nothing.
        switch (cmd)
        {
            case "ratings.get":
                // 2 is week, 3 all time, 4 league, 5 region, and any other type champion: a reply
                // with type 4 raises OnGetLeagueRatings, and one with 1 or 6 raises
                // OnGetChampionRatings.
                Raise(type == 2 ? OnGetWeekRatings : type == 3 ? OnGetAllTimeRatings : type == 4 ? OnGetLeagueRatings : type == 5 ? OnGetRegionRatings : OnGetChampionRatings, data.GetSFSArray("rows"));
                break;
            case "friends.ratings":
                // Friends ratings have only a week type (2); every other type raises the all-time
                // event.
                Raise(type == 2 ? OnGetFriendsWeekRatings : OnGetFriendsAllTimeRatings, data.GetSFSArray("rows"));
                break;
            case "squad.ratings":
                // 2 is week, 3 all time, 4 champion, and any other type tournament.
                Raise(type == 2 ? OnSquadRatingsWeek : type == 3 ? OnSquadRatingsAllTime : type == 4 ? OnSquadRatingsChampion : OnSquadRatingsTournament, ToSquads(data.GetSFSArray("squads")));
                break;
            case "squad.search":
                Raise(OnSquadSearchOk, ToSquads(data.GetSFSArray("squads")));
                break;
            case "cup.ratings":
                Raise(OnGetCupRatings, ToCupRatings(data.GetSFSArray("rows")));
                break;
            case "merc.rating":
                Raise(OnGetMercRatings, data.GetSFSArray("rows"));
                break;
            case "merc.mercs":
                Raise(OnGetMyMercs, data.GetSFSArray("rows"));
                break;
            case "merc.contracts":
                Raise(OnGetMercsContracts, data.GetSFSArray("rows"));
                break;
            case "friend.search":
                // The found flag goes to whatever single handler the field holds.
                Raise(OnFriendSearchOk, data.GetBool("found"));
                break;
            case "profile.get":
                // The profile is stored in PlayerProfile's static fields before the event fires,
                // so handlers read it there.
                PlayerProfile.user_id = data.GetInt("user_id");
                PlayerProfile.is_merc_active = data.GetBool("is_merc_active");
                PlayerProfile.merc_league = data.GetInt("merc_league");
                PlayerProfile.rankpoints = data.GetLong("rankpoints");
                PlayerProfile.squad_id = data.GetInt("squad_id");
                // Raise takes only one-argument actions, so this parameterless event is checked
                // here.
                if (OnPlayerProfileReceived != null)
                {
                    OnPlayerProfileReceived();
                }
                break;
        }
    }

    /// <summary>
    /// A null handler means nothing is subscribed, and the value is dropped.
    /// </summary>
    private static void Raise<T>(Action<T> handler, T value)
    {
        if (handler != null)
        {
            handler(value);
        }
    }

    /// <summary>
    /// Squads keep the reply's order, and members is copied into a new list.
    /// </summary>
    private static List<Squad> ToSquads(ISFSArray rows)
    {
        var squads = new List<Squad>();
        for (int i = 0; i < rows.Size(); i++)
        {
            ISFSObject row = rows.GetSFSObject(i);
            squads.Add(new Squad
            {
                id = row.GetInt("id"),
                name = row.GetUtfString("name"),
                emblem_id = row.GetInt("emblem_id"),
                wins = row.GetInt("wins"),
                members = new List<int>(row.GetIntArray("members")),
                max_members = row.GetInt("max_members"),
                rankpoints = row.GetLong("rankpoints"),
                cup_2 = row.GetInt("cup_2"),
                cup_4 = row.GetInt("cup_4"),
                status = row.GetInt("status"),
            });
        }
        return squads;
    }

    private static List<CupRating> ToCupRatings(ISFSArray rows)
    {
        var ratings = new List<CupRating>();
        for (int i = 0; i < rows.Size(); i++)
        {
            ISFSObject row = rows.GetSFSObject(i);
            // cups holds the reply's own array, not a copy of it.
            ratings.Add(new CupRating { flag_id = row.GetInt("flag_id"), cups = row.GetIntArray("cups"), rankpoints = row.GetLong("rankpoints") });
        }
        return ratings;
    }
}
