/*
 * Queues delegate calls from any thread and runs them in Unity's per-frame Update on the main
 * thread. invoke adds the delegate and its arguments to a shared static list under a lock. Update
 * takes the same lock, runs each entry with DynamicInvoke, then clears the list. An enabled
 * instance must exist, or the queue never drains.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClientEventManagerBase : MonoBehaviour {

	public delegate void Error ( string msg );
	public static Error error = delegate {};

	/// <summary>
	/// Shared by every instance and subclass, so the first Update in a frame drains it for all of
	/// them.
	/// </summary>
	private static List<DelegateInfo> invoke_list = new List<DelegateInfo>();
	private static object lock_invoke_list = new object();

	/// <summary>
	/// The lock is held while handlers run, so invoke on another thread waits until the whole batch
	/// finishes.
	/// </summary>
	void Update () {
		lock ( lock_invoke_list ) {
			if ( invoke_list.Count == 0 ) {
				return;
			}
			try {
				for ( int i = 0; i < invoke_list.Count; ++i ) {	// the events a handler adds run in this frame too
					try {
						// An exception thrown by a handler arrives wrapped in
						// TargetInvocationException and reaches the last catch. Argument
						// mismatches are handled by the first two catches.
						invoke_list[i].dl.DynamicInvoke( invoke_list[i].param );
					} catch (System.Reflection.TargetParameterCountException ex) {
						printError (ex);
					} catch (System.ArgumentException ex) {
						printError (ex);
					} catch ( Exception ex ) {
						Dbg.logException ( "ClientEventManagerBase.Update()  exception:  {0}", ex );
					}
				}
			} finally {
				// Clearing in finally stops any entry from running again in a later frame, even if
				// logging throws.
				invoke_list.Clear();
			}
		}
	}

	static void printError ( Exception e )
	{
		Dbg.logErr ( "ClientEventManagerBase.Update() Exception! {0}", e );
		Dbg.logWarning ( "Invoke_list (count {0}) print start:", invoke_list.Count );
		int i = -1;
		foreach ( DelegateInfo d in invoke_list ) {
			++i;
			if ( d.dl == null ) {
				Dbg.logWarning ( "Delegate {0} Delegate is null!", i );
				continue;
			}
			if ( d.param == null ) {
				Dbg.logWarning ( "Delegate {0} params is null!", i );
				continue;
			}
			Dbg.logWarning ( "Delegate {0} name {1} params count {2}", i, d.dl.ToString(), d.param.Length );
		}
		Dbg.logWarning ( "Invoke_list print finish" );
	}

	/// <summary>
	/// The delegate value is stored now, so handlers added before the next Update are not called
	/// for this entry.
	/// </summary>
	public static void invoke ( Delegate dl, params object[] objs )
	{
		if ( dl == null ) {
			Dbg.logErr ( "ClientEventMangerBase.invoke( dl null  objs {0}", objs );
			return;
		}
		lock ( lock_invoke_list ) {
			invoke_list.Add ( new DelegateInfo(dl, objs) );
		}
	}

	public static void invoke ( Action action )
	{
		// Without the cast, overload resolution would choose this same method again and recurse
		// forever.
		invoke ( (Delegate)action );
	}

	public static void invokeError ( string msg )
	{
		invoke ( error, msg );
	}
}

public struct DelegateInfo {
	public Delegate dl;
	public object[] param;

	public DelegateInfo ( Delegate dl, object[] param )
	{
		this.dl = dl;
		this.param = param;
	}
}
