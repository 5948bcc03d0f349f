/*
 * Runs queued actions one at a time on a background thread that Awake starts and OnApplicationQuit
 * aborts. Request appends a Job under lockObject. Worker wakes about every millisecond, takes the
 * oldest job and runs its Task, logging any exception. It then marks the job ended, calls its
 * Callback on that same background thread and only after that removes the job, so jobs finish in
 * the order they were requested.
 */
using System.Threading;
using System;
using System.Collections.Generic;

public class ThreadManager : AbstractManager<ThreadManager>
{
	public class Job
	{
		public bool IsEnd { get; private set; }
		public Action Task { get; private set; }
		public Action Callback { get; private set; }
		public Job(Action _task, Action _callback = null)
		{
			this.Task = _task;
			this.Callback = _callback;
			this.IsEnd = false;
		}

		private Job() {}
		public void End()
		{
			this.IsEnd = true;
		}
	}

	private int count = 0;
	private Thread subThread = null;
	private object lockObject = new object();
	private List<Job> jobList = new List<Job>();

	void Awake()
	{
		this.subThread = new Thread(this.Worker);
		this.subThread.Start();
	}

	void OnApplicationQuit()
	{
		this.subThread.Abort();
	}

	private void Worker()
	{
		while(true)
		{
			this.count++;
			Thread.Sleep( 1 );

			if( 0 < this.jobList.Count )
			{
				Job getJob = null;
				lock(this.lockObject)
				{
					getJob = this.jobList[0];
				}

				if (getJob.IsEnd == false)
				{
					try
					{
						getJob.Task();
					}
					catch (Exception e)
					{
						UnityEngine.Debug.LogException(e);
					}
					// End runs even when Task has thrown, so the callback is still called.
					getJob.End();

					if (getJob.Callback != null)
					{
						getJob.Callback();
					}

					lock(this.lockObject)
					{
						// The job is removed only after its callback returns, so a job whose callback throws
						// stays at the head of the list.
						this.jobList.Remove(getJob);
						getJob = null;
					}
				}
			}
		}
	}

	public void Request(System.Action method, System.Action callback)
	{
		lock(this.lockObject)
		{
			this.jobList.Add(new Job(method, callback));
		}
	}
}
