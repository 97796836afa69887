/*
 * Static timing helpers with two independent mechanisms. One is a single shared default Stopwatch
 * (Start, Stop and Lap without a name) whose latest readings are kept in static fields. The other
 * is named timers in a dictionary keyed by managed thread id plus name, so the same name on two
 * threads gives two timers. A named Lap returns the time since the previous lap, while a named
 * Stop returns the total and removes the entry. The AndLog variants write results to AppLog, and
 * also to TestingLogFile when its path is set. Toggle and MeasureToIdle are built on the named
 * timers.
 */
namespace Zaldazo.Utilities {
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Diagnostics;
	using System.Windows.Threading;
	using Zaldazo.Utilities.Logging;

	public enum StopwatchUnits {
		ns,
		ms
	}

	public class StopWatch {
		private static int lapCounter = 0;
		private static double elapsedMilliseconds = 0;
		private static double elapsedNanoseconds = 0;
		/// <summary>
		/// Nanoseconds per tick is 1e9 divided by the tick frequency. At a frequency of 10,000,000
		/// that gives 100 ns per tick.
		/// </summary>
		private static double nanosecPerTick = (1000.0 * 1000L * 1000L) / Stopwatch.Frequency;
		/// <summary>
		/// Keys look like "7|load": the managed thread id, then "|", then the timer name.
		/// </summary>
		private static Dictionary<string, StopWatchLappingObject> valueMap = new Dictionary<string, StopWatchLappingObject>();
		private static ReaderWriterLockSlim readWriteLock = new ReaderWriterLockSlim();
		private static Stopwatch stopWatch = new Stopwatch();
		private static int toggleNum = 1;
		private static string lastToggleName = "";

		public static double ElapsedMilliseconds { get { return elapsedMilliseconds; } }
		public static double ElapsedNanoseconds { get { return elapsedNanoseconds; } }

		/// <summary>
		/// Resets the shared stopwatch to zero, starts it, and clears the lap counter.
		/// </summary>
		public static void Start() {
			stopWatch.Restart();
			lapCounter = 0;
		}

		public static void Start(string name) {
			try {
				readWriteLock.TryEnterWriteLock(1000);
				// Starting a name that already exists on this thread replaces its timer with a
				// fresh one, discarding the old reading.
				valueMap[String.Join("|", Thread.CurrentThread.ManagedThreadId, name)] = new StopWatchLappingObject();
			} catch(Exception x) {
				AppLog.Error(x);
			} finally {
				readWriteLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Stops the shared stopwatch and stores both units. If it was never started, the elapsed
		/// time is 0. Every call increments lapCounter.
		/// </summary>
		public static double Stop() {
			double ret = -1;
			try {
				if(stopWatch.IsRunning) {
					stopWatch.Stop();
				}

				StopWatch.elapsedMilliseconds = stopWatch.Elapsed.TotalMilliseconds;
				StopWatch.elapsedNanoseconds = (double)stopWatch.ElapsedTicks * nanosecPerTick;
				ret = StopWatch.elapsedMilliseconds;

				++lapCounter;
			} catch (Exception x) {
				AppLog.Error(x);
			}
			return ret;
		}

		/// <summary>
		/// Reads the shared stopwatch without stopping it, measuring from Start rather than from
		/// the previous lap. Returns -1 once Stop has been called.
		/// </summary>
		public static double Lap() {
			double ret = -1;
			try {
				if (stopWatch.IsRunning) {
					StopWatch.elapsedMilliseconds = stopWatch.Elapsed.TotalMilliseconds;
					StopWatch.elapsedNanoseconds = (double)stopWatch.ElapsedTicks * nanosecPerTick;
					ret = StopWatch.elapsedMilliseconds;
					++lapCounter;
				}
			} catch (Exception x) {
				AppLog.Error(x);
			}
			return ret;
		}

		public static double Stop(string name) {
			return Stop(name, StopwatchUnits.ms);
		}

		public static double Lap(string name) {
			return Lap(name, StopwatchUnits.ms);
		}

		/// <summary>
		/// Returns the time since the previous lap on this name. The first lap measures from Start
		/// because previoustLapTime starts at 0, so laps taken at 120 and 300 ms return 120 and
		/// then 180. An unknown name returns -1.
		/// </summary>
		public static double Lap(string name, StopwatchUnits units) {
			double elapsedTime = -1;
			try {
				readWriteLock.TryEnterWriteLock(1000);
				var key = String.Join("|", Thread.CurrentThread.ManagedThreadId, name);
				if (valueMap.ContainsKey(key)) {
					var obj = valueMap[key];
					double tmpTime = (units == StopwatchUnits.ms) ? obj.sw.Elapsed.TotalMilliseconds : obj.sw.ElapsedTicks * nanosecPerTick;
					elapsedTime = tmpTime - obj.previoustLapTime;
					obj.previoustLapTime = tmpTime;
				}
			} catch (Exception x) {
				AppLog.Error(x);
			} finally {
				readWriteLock.ExitWriteLock();
			}
			return elapsedTime;
		}

		/// <summary>
		/// Returns the total since Start, ignoring laps, and removes the entry. A second Stop on
		/// the same name therefore returns -1.
		/// </summary>
		public static double Stop(string name, StopwatchUnits units) {
			double elapsedTime = -1;
			try {
				readWriteLock.TryEnterWriteLock(1000);
				var key = String.Join("|", Thread.CurrentThread.ManagedThreadId, name);

				if(valueMap.ContainsKey(key)) {
					var obj = valueMap[key];
					obj.sw.Stop();
					elapsedTime = (units == StopwatchUnits.ms) ? obj.sw.Elapsed.TotalMilliseconds : obj.sw.ElapsedTicks * nanosecPerTick;
					valueMap.Remove(key);
					obj = null;
				}
			} catch(Exception x) {
				AppLog.Error(x);
			} finally {
				readWriteLock.ExitWriteLock();
			}
			return elapsedTime;
		}

		/// <summary>
		/// Always measures in milliseconds, through Stop(name).
		/// </summary>
		public static double StopAndLog(string name) {
			double elapsedTime = StopWatch.Stop(name);
			AppLog.Info(String.Format("Stopwatch '{0}' = {1:N2} ms", name, elapsedTime));

			if(!String.IsNullOrWhiteSpace(TestingLogFile.LogFilePath)) {
				TestingLogFile.WriteInfo(String.Format("Stopwatch '{0}' = {1:N2} ms", name, elapsedTime));
			}

			return elapsedTime;
		}

		public static double StopAndLog() {
			double elapsedTime = StopWatch.Stop();
			AppLog.Info(String.Format("Stopwatch 'DEFAULT' Counter {0} = {1:N2} ms", lapCounter, elapsedTime));
			return elapsedTime;
		}

		public static double LapAndLog() {
			double elapsedTime = StopWatch.Lap();
			AppLog.Info(String.Format("Stopwatch 'DEFAULT' Counter {0} Elapsed = {1:N2} ms", StopWatch.lapCounter, elapsedTime));
			return elapsedTime;
		}

		public static double LapAndLog(string name, string logNotes) {
			double elapsedTime = StopWatch.Lap(name);
			string text = String.Format("Stopwatch '{0}[{1}]' Elapsed = {2:N2} ms", name, logNotes, elapsedTime);
			AppLog.Info(text);
			if (!String.IsNullOrWhiteSpace(TestingLogFile.LogFilePath)) {
				TestingLogFile.WriteInfo(text);
			}

			return elapsedTime;
		}

		/// <summary>
		/// Alternates between starting and stopping. If the last toggled name is running on this
		/// thread, it is stopped and logged. A new timer starts when none was running, or right
		/// after that stop when restart is true. Unnamed timers get "StopWatch 1", "StopWatch 2"
		/// and so on. lastToggleName is shared by all threads.
		/// </summary>
		public static void Toggle(string name = "", bool restart = false) {
			bool isRunning = false;
			try {
				readWriteLock.TryEnterReadLock(1000);
				var key = String.Join("|", Thread.CurrentThread.ManagedThreadId, lastToggleName);
				if (valueMap.ContainsKey(key)) {
					isRunning = true;
				}
			} catch (Exception x) {
				AppLog.Error(x);
			} finally {
				readWriteLock.ExitReadLock();
			}

			if (isRunning) {
				StopWatch.StopAndLog(lastToggleName);
				lastToggleName = "";
			}

			if (!isRunning || restart) {
				if (name == "")
					name = String.Format("StopWatch {0}", toggleNum++);

				StopWatch.Start(name);
				lastToggleName = name;
			}
		}

		/// <summary>
		/// Queues the stop on the current thread's dispatcher at the given priority, so the logged
		/// time covers the work queued ahead of it. If that dispatcher never runs its queue, the
		/// entry is never stopped.
		/// </summary>
		public static void MeasureToIdle(string name, DispatcherPriority priority = DispatcherPriority.Input) {
			StopWatch.Start(name);

			System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
												 (Action)(() => {
													 StopWatch.StopAndLog(name);
												 }), priority);
		}

	}

	/// <summary>
	/// The timer starts on construction. previoustLapTime holds the last lap reading in the units
	/// of that Lap call.
	/// </summary>
	public class StopWatchLappingObject {
		public Stopwatch sw;
		public double previoustLapTime;
		public StopWatchLappingObject() {
			sw = Stopwatch.StartNew();
		}
	}
}
