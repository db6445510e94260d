/*
 * Reads one battle participant: the PersonBase is fetched from GlobalCache by the uid at the
 * current stream position and filled from the stream, then the team byte follows it.
 */
using UnityEngine;

public class BUser
{
    public PersonBase person;
    public TeamIdx    team_idx;

    public void fromBytes(MyBinaryReader bytes)
    {
        BigUid uid = bytes.PeekBigUid();
        person = GlobalCache.getPerson(uid);
        person.fromBytes(bytes);
        team_idx = (TeamIdx)bytes.ReadByte();
        Dbg.logFormat("    BUser.fromBytes()    uid {0}   team_idx {1}", uid.uid, team_idx);
    }

    public string name()
    {
        return person.personName();
    }
}
