using System.Collections.Generic;
using System.Linq;
namespace Assets.Scripts.Workshop
{
    public class WorkshopImpulseController
    {
        /// <summary>
        /// private static instance
        /// </summary>
        private static WorkshopImpulseController _instance = new WorkshopImpulseController ();

        /// <summary>
        /// public static instance getter
        /// </summary>
        /// <value>The instance.</value>
        public static WorkshopImpulseController Instance { get { return _instance; } }
        /// <summary>
        /// List of impulses (private)
        /// </summary>
        private List<WorkshopImpulse>	_impulseList = new List<WorkshopImpulse> ();

        /// <summary>
        /// Creates new impulse and add it to the impulse list
        /// </summary>
        /// <param name="impl">Impulse.</param>
        /// <param name="deleteAfterTrigger">If set to <c>true</c> delete after trigger.</param>
        /// <param name="priority">Priority.</param>
        public static void AddImpulse (WorkshopImpulse.ImpulseE impl, bool deleteAfterTrigger = true, int priority = 0)
        {
            WorkshopImpulse newImpulse = new WorkshopImpulse (impl, deleteAfterTrigger, priority);
            // An impulse counts as a duplicate only when type, priority and delete flag all match,
            // so the same type with another priority or flag is queued again.
            if (Instance._impulseList.Any (e => CheckIfEqual (e, newImpulse))) {
                return;
            }
            Instance._impulseList.Add (newImpulse);

            if (priority != 0) {
                // OrderBy is a stable sort, so impulses with equal priority keep their insertion
                // order; lower values fire first, and zero-priority adds skip the re-sort and stay
                // wherever they were appended.
                Instance._impulseList = Instance._impulseList.OrderBy (e => e.Priority).ToList ();
            }
        }

        /// <summary>
        /// Creates new impulise and launches it. Used only for instant processing
        /// </summary>
        /// <param name="impl">Impulse.</param>
        public static void CreateAndLaunchImpulse (WorkshopImpulse.ImpulseE impl)
        {
            WorkshopImpulse newImpulse = new WorkshopImpulse (impl);
            // Fires without entering the list, so no duplicate check, ordering or removal applies.
            newImpulse.Process ();
        }

        /// <summary>
        /// Deletes all impulses with target type from Impuse List (External method)
        /// </summary>
        /// <param name="impl">Impulse.</param>
        public static void DeleteAllByType (WorkshopImpulse.ImpulseE impl)
        {
            Instance._impulseList.RemoveAll (e => e.ImpulseType == impl);
        }

        /// <summary>
        /// Processes fixed type impulses
        /// </summary>
        /// <param name="impl">Impulse.</param>
        public static void ProcessCustom (WorkshopImpulse.ImpulseE impl)
        {
            // Iterates a snapshot copy, so Process may add or remove impulses without breaking
            // this loop; impulses added during it are not fired now but may be removed below if
            // one-shot.
            Instance._impulseList.Where (e => e.ImpulseType == impl).ToList ().ForEach (e => e.Process ());
            Instance._impulseList.RemoveAll (e => e.ImpulseType == impl && e.DeleteAfterTrigger);
        }

        /// <summary>
        /// Processes all impulses stored in Impulse List
        /// </summary>
        public static void ProcessAllImpulses ()
        {
            // Iterates a snapshot copy, so Process may add or remove impulses without breaking
            // this loop.
            Instance._impulseList.ToList ().ForEach (e => e.Process ());
            // Runs after every impulse has fired, so removals never skip an entry; persistent
            // impulses stay and fire again next call.
            Instance._impulseList.RemoveAll (e => e.DeleteAfterTrigger);
        }

        /// <summary>
        /// Check if equal
        /// </summary>
        /// <param name="src">Source.</param>
        /// <param name="trgt">Target.</param>
        public static bool CheckIfEqual (WorkshopImpulse src, WorkshopImpulse trgt)
        {
            return (src.ImpulseType == trgt.ImpulseType &&
                src.Priority == trgt.Priority &&
                src.DeleteAfterTrigger == trgt.DeleteAfterTrigger);
        }
    }
}
