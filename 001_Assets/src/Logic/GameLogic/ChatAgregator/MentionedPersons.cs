/*
 * Keeps up to four mentioned chat persons and mirrors them in the inherited bytes and len. The
 * overridden hook justReadedFromBytes rebuilds the list by parsing records until the stream
 * position reaches len. Every edit through add, remove or clear re-serialises the list, so the
 * bytes stay in step with it.
 */
using System.Collections.Generic;
using System.IO;

public class MentionedPersons : DORDAVIOString
{
    private const int MAX_MENTIONED_PERSONS = 4;

    public MentionedPersons()
    {}

    private readonly List<ChatPersonInfo> chat_persons = new List<ChatPersonInfo>();

    public IEnumerable<ChatPersonInfo> chatPersons
    {
        get { return this.chat_persons; }
    }
    protected override void justReadedFromBytes()
    {
        chat_persons.Clear();
        MemoryStream ms = new MemoryStream(this.bytes);
        MyBinaryReader rd = new MyBinaryReader(ms);
        // The bytes must hold whole records up to len, since parsing stops only when the position
        // equals len.
        while (ms.Position != this.len)
        {
            ChatPersonInfo cpi = new ChatPersonInfo();
            cpi.fromBytes(rd);
            this.chat_persons.Add(cpi);
        }
    }
    private void updateBytes()
    {
        ByteArray bytes = new ByteArray();
        foreach (ChatPersonInfo cpi in chat_persons)
        {
            cpi.toBytes(bytes);
        }
        // len is set from the new array so later parsing covers exactly these records.
        this.bytes = bytes.memoryStream().ToArray();
        this.len = this.bytes.Length;
    }
    /// <summary>
    /// Adding the local player reports success without storing anything. A duplicate personId or a
    /// fifth person is refused with false; for example, with four stored, any new person returns
    /// false.
    /// </summary>
    public bool addMentionedPerson(ChatPersonInfo chat_person_info)
    {
        if (chat_person_info == null)
            return false;
        if (chat_person_info.isMe)  // add my nick is not required.
            return true;

        if (chat_persons.Find(x => x.personId == chat_person_info.personId) != null)
            return false;
        if (this.chat_persons.Count >= MAX_MENTIONED_PERSONS)
            return false;
        this.chat_persons.Add(chat_person_info);
        updateBytes();
        return true;
    }

    public bool removeMentionedPerson(ChatPersonInfo chat_person_info)
    {
        if (chat_person_info == null)
            return false;
        // Removes by personId, so a different instance for the same person also matches.
        ChatPersonInfo cpi = chat_persons.Find(x => x.personId == chat_person_info.personId);
        if (cpi == null)
            return false;
        this.chat_persons.Remove(cpi);
        updateBytes();
        return true;
    }

    public void clear()
    {
        this.chat_persons.Clear();
        updateBytes();
    }
}
