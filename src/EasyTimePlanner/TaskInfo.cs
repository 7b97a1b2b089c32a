using System;

namespace EasyTimePlanner
{
    /// <summary>
    /// One task of a quadrant.
    /// </summary>
    public class TaskInfo
    {
        public string Title { get; set; }
        public bool Completed { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? Deadline { get; set; }

        /// <summary>
        /// True when a start date or a deadline is set, so a date line is shown under the title.
        /// </summary>
        public bool HasExtendedData
        {
            get { return StartDate != null || Deadline != null; }
        }
    }
}
