/*
 * Keeps the player's workshop jobs and slot count, and sorts jobs into three states: running (not
 * done, result not collected), done but not collected, and collected. parseWorks replaces the list
 * from a count-prefixed stream of Work records. The query methods filter that list again on each
 * call against the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class WorksHolder
{
	public byte workshop_slots;

	private List<Work> works = new List<Work>();

	public WorksHolder()
	{
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		workshop_slots = bytes.ReadByte();
	}

	public void parseWorks(MyBinaryReader bytes)
	{
		int size = bytes.ReadInt32();
		Dbg.logFormat("HumanPerson.parseWorks cnt = {0}", size);
		works = new List<Work>();
		for (int i = 0; i < size; i++)
		{
			Work work = new Work();
			work.fromBytes(bytes);
			addWork(work);
		}
	}

	public void addWork(Work work)
	{
		works.Add(work);
	}

	public List<Work> getWorks()
	{
		return works;
	}

	public Work getFirstTodoWork()
	{
		List<Work> todo_works = todoWorksSortedByTime();
		if (todo_works.Count > 0)
			return todo_works[0];
			
		return null;
	}


	public List<Work> todoWorksSortedByTime()
	{
		// Sorted ascending by remaining time, so the job that finishes soonest comes first.
		List<Work> todo_works = works.FindAll(x => !x.isDone() && !x.isWorkResultGot());
		todo_works.Sort((x, y) => x.tenthsOfSecondToFinish().CompareTo(y.tenthsOfSecondToFinish()));
		return todo_works;
	}

	public List<Work> getWorksIsDone()
	{
		return works.FindAll(x => x.isDone() && !x.isWorkResultGot());
	}

	public List<Work> getWorksIsGot()
	{
		return works.FindAll(x => x.isWorkResultGot());
	}

	public Work getWork(int work_id)
	{
		return works.Find(x => x.work_id == work_id);
	}

	public bool hasFreeWorkshopSlots()
	{
		int count = 0;
		for (int i = 0; i < works.Count; i++)
		{
			if (works[i] == null)
			{
				Dbg.logErr("WorksHolder.hasFreeWorkshopSlots()   work is NULL.   works.Count {0}   count {1}   i {2}",
						works.Count, count, i);
				
				continue;
			}
			// Running jobs and finished jobs still waiting for collection both take a slot. With 3
			// slots, 2 running jobs and 1 uncollected job, no slot is free.
			if (!works[i].isWorkResultGot())
			{
				count++;
			}
		}
		
		return workshop_slots > count;
	}

	public bool hasLockedSlots()
	{
		return workshop_slots < 6;
	}

	public void openWorkshopSlot()
	{
		workshop_slots++;
	}

	public bool hasDoneWorks()
	{
		return getWorksIsDone().Count != 0;
	}

	public long timeUntilLastWorkFinishedInMilliseconds
	{
		get {
			Work work = todoWorksSortedByTime().FirstOrDefault();

			if (work == null) {
				return 0L;
			}

			// Tenths of a second times 100 gives milliseconds, so 25 tenths become 2500 ms.
			return (long)work.tenthsOfSecondToFinish() * 100;
		}
	}
}
