/*
 * Holds the battle's participants read from the stream and answers team lookups by scanning them
 * in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUsersHolder
{
    public List<BUser> users = new List<BUser>();

    public void fromBytes(MyBinaryReader bytes)
    {
        users.Clear();

        byte users_count = bytes.ReadByte();
        for (byte i=0; i<users_count; ++i)
        {
            BUser bu = new BUser();
            bu.fromBytes(bytes);
            users.Add(bu);
        }
    }

    public TeamIdx viewerTeamIdx
    {
        get
        {
            foreach (var bu in users)
            {
                // Matches by uid against GlobalCache.p_viewer and gives TEAM_IDX_NONE if the
                // viewer is not among the users.
                if (bu.person.uid == GlobalCache.p_viewer.uid)
                    return bu.team_idx;
            }
            return TeamIdx.TEAM_IDX_NONE;
        }
    }

    public string getBUserName(TeamIdx team_idx)
    {
        foreach (var bu in users)
        {
            // The first user on the team wins; if there is none, the name falls back to "Player".
            if (bu.team_idx == team_idx)
                return bu.name();
        }
        return "Player";
    }

    public PersonBase getBUserPersonBase(TeamIdx team_idx)
    {
        foreach (var bu in users)
        {
            // Null when no user has this team index.
            if (bu.team_idx == team_idx)
                return bu.person;
        }
        return null;
    }

}
