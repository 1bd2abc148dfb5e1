/*
 * Holds a task's recurrence as Frequency units of Period counted from StartTime, which
 * CompactMDBTask.DueDate uses to find the next run.
 */
using System;

namespace DigitalDBA.Task
{
	public class Schedule
	{		
		private int frequency = 5;
		private TimePeriod period = TimePeriod.Days;
		private DateTime startdate = DateTime.Today;
		private DateTime starttime = DateTime.Now;

		public Schedule()
		{						
			
		}				

		public int Frequency
		{
			get {   if ((frequency == 0) || (frequency.Equals(null))) 
					return 5; 
				else
					return frequency;
			}
			// A zero is stored as 5, so DueDate never divides elapsed time by a zero interval.
			set {if (value == 0) frequency = 5; else frequency = value;}
		}

		public TimePeriod Period
		{
			get {return period;}
			set {period = value;}
		}

		public DateTime StartDate
		{
			get {return startdate;}
			set {startdate = value;}
		}

		public DateTime StartTime
		{
			get {return starttime;}
			set {starttime = value;}
		}
	}
}
