/*
 * Times one named operation at a time with a single shared Stopwatch and prints the elapsed
 * milliseconds to the console. Callers get the object through Instance and call StartWatch with a
 * name. They then call Stopwatch, which stores the result in ExecutionTime and prints it with the
 * TAG prefix.
 */
using Mono.EvmeTia;
using System;
using System.Diagnostics;
using Mono.EvmeTia;

namespace Mono.EvmeTia
{
	public class ExecutionWatcher
	{
		private const string TAG = "ExecutionWatcher";
		private static ExecutionWatcher _instance;
		private Stopwatch _stopwatch;
		private string MethodName;


		public static ExecutionWatcher Instance
		{
			// The first access builds an instance whose constructor stores itself in _instance, so
			// later accesses return that same object.
			get { if (_instance != null)
				      return _instance; 
				  else
					  return new ExecutionWatcher (); }
		}

		private ExecutionWatcher()
		{
			_instance = this;

			_stopwatch = new Stopwatch();
		}

		public void StartWatch(string methodName)
		{
			MethodName = methodName;
			_stopwatch.Reset();
			_stopwatch.Start();
		}

		public void Stopwatch()
		{
			// Stop the timer
			
			_stopwatch.Stop();
			ExecutionTime = _stopwatch.Elapsed.TotalMilliseconds;
			ShowResults(MethodName,ExecutionTime);
		}

		public double ExecutionTime{ get; set;}

		private void ShowResults(string methodName, double executionTime)
		{
			ToLogcat(methodName, executionTime);
		}

		private void ToLogcat(string methodName,double executionTime)
		{
            Console.WriteLine("{0}: {1}", TAG, "Exetution time of " + methodName + " = " + executionTime);
		}
	}
}
