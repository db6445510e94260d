/*
 * Holds the type and value of one read result, optionally with a formatted call stack, and writes
 * them through Dbg.logAction. A null value is logged with a FAILED prefix. The stack text lists
 * method names, generic arguments and parameter types frame by frame.
 */
using System.Diagnostics;
using System.Reflection;
using System.Linq;

struct ReadAction
{
	private System.Type readed_type;
	private object readed_object;
	private string stack_trace;
	
	
    /// <summary>
    /// GetType is called on readed_object, so passing null throws here. Use the Type constructor
    /// for failed reads.
    /// </summary>
    public ReadAction(object readed_object, bool get_stack)
    {
        this.readed_type = readed_object.GetType();
        this.readed_object = readed_object;
		this.stack_trace = get_stack ? formStackString() : string.Empty;
    }

    /// <summary>
    /// Leaves readed_object null, so logAction reports FAILED. The stack is always captured in this
    /// case.
    /// </summary>
    public ReadAction(System.Type readed_type)
    {
		this.readed_type = readed_type;
		this.readed_object = null;
		this.stack_trace = formStackString();
    }
	
	private static string formStackString()
	{
		// Skips the 5 innermost frames.
		StackTrace stack_trace = new StackTrace(5);
		StackFrame[] frames = stack_trace.GetFrames();
		if (frames == null) {
			return string.Empty;
		}

		string res = string.Empty;
		// The 9 outermost frames are dropped. With 9 or fewer frames remaining, the result is an
		// empty string.
		for (int i = 0; i < frames.Length - 9; i++) {
			StackFrame frame = frames[i];
			MethodBase method = frame.GetMethod();

			if ( noLogMethod(method.Name) ) {
				continue;
			}

			string args_types = method.GetParameters().Aggregate(string.Empty, 
				(current, parameter) => string.Format("{0}, {1} {2}", current, parameter.ParameterType, parameter.Name));
			// Strips the leading ", " left by the empty seed, e.g. ", System.Int32 count" becomes
			// "System.Int32 count".
			args_types = args_types.Trim(new char[]{ ',', ' ' });
			
			string generics = string.Empty;
			if (method.IsGenericMethod) {
				generics = method.GetGenericArguments().Aggregate(generics, 
					(current, generic_argument) => string.Format("{0}, {1}", current, generic_argument));
				generics = generics.Trim(new char[]{ ',', ' ' });
				generics = string.Format("<{0}>", generics);
			}
			
			// Frames are appended innermost first, each prefixed with " at ".
			res = string.Format("{0} at {1}.{2}{3}( {4} )", res, method.DeclaringType.Name, method.Name, generics, args_types);
		}
		return res;
	}
	
	private static bool noLogMethod(string name)
	{
		return false;
	}
	
	public void logAction()
	{
		if (this.readed_object == null) {
			Dbg.logFormat(" FAILED {0}: null  {1}", this.readed_type, this.stack_trace);			
		} else {
			Dbg.logFormat(" {0}: {1}  {2}", this.readed_type, this.readed_object, this.stack_trace);
		}
	}
}
