/*
 * Runs a supplied method on one new thread and hands its result to the callback, which also runs
 * on that thread; Abort stops the thread and passes null to the callback instead, unless the
 * callback has already had its result.
 */
using System.Threading;

class ThreadedExecuter<T> where T : class
{
	public delegate void CallBackDelegate(T returnValue);
	public delegate T MethodDelegate();
	
	private CallBackDelegate callback;
	private MethodDelegate method;
	private Thread t;
	private int calledBack;
	
	public ThreadedExecuter(MethodDelegate method, CallBackDelegate callback)
	{
		this.method = method;
		this.callback = callback;
		t = new Thread(new ThreadStart(Process));
	}
	
	public void Start()
	{
		t.Start();
	}
	
	public void Abort()
	{
		t.Abort();
		if(Interlocked.Exchange(ref calledBack, 1) == 0) callback(null);
	}
	
	private void Process()
	{
		T returnValue = method();
		if(Interlocked.Exchange(ref calledBack, 1) == 0) callback(returnValue);
	}
}
