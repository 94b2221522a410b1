/*
 * Fires a daily schedule when a moment's hour, minute and second equal one of the listed times.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Taldario.Core.Component
{
	public class DairySchedule : ISchedule
	{
		public List<Time> Times
		{
			get
			{
				return _Times;
			}
		}
		private List<Time> _Times = new List<Time>();

		public bool IsExecute(DateTime datetime)
		{
			// Date and milliseconds are ignored, and an empty list never fires.
			return _Times.Exists(el => (el.Hour == datetime.Hour && el.Minute == datetime.Minute && el.Second == datetime.Second));
		}
	}
}
