/*
 * Tracks the beacons that scans report and keeps a ranked set of active ones for the rest of the
 * app. SetData passes each sighting through an AvalibleBeacon entry, which decides when a beacon
 * joins or leaves ActiveBeaconList. The active set is then rebuilt into SortableActiveBeaconList,
 * ascending by stored accuracy, and compared with a snapshot taken before the change to decide
 * which Events to raise. A one-minute timer started by Init drops stale beacons and runs the same
 * rebuild and comparison, and passLock guards the shared static lists.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;

using Quarerel.Core.Data;

namespace Quarerel.Core
{
    /// <summary>
    /// Actions with beacons
    /// </summary>
    public static class BeaconActivity
    {
		/// <summary>
		/// Count passed to checkUpdates; a beacon is promoted only when the check passes with at
		/// least this many updates.
		/// </summary>
		private static int TrueCountUpdate = 3;
		/// <summary>
		/// A beacon is dropped from the active set when the check fails after more than this many
		/// updates.
		/// </summary>
		private static int FalseCountUpdate = 6;
		/// <summary>
		/// Every beacon ever seen in a scan, with its tracking state; an entry stays here after its
		/// beacon leaves the active set.
		/// </summary>
		public static Dictionary<Data.Beacon, AvalibleBeacon> AvalibleList = new Dictionary<Data.Beacon, AvalibleBeacon>();
		/// <summary>
		/// Active beacons mapped to the rounded accuracy stored at their last promotion; this value
		/// is the sort key.
		/// </summary>
		public static Dictionary<Data.Beacon, Double> ActiveBeaconList = new  Dictionary<Data.Beacon, Double>();
		/// <summary>
		/// Keys of ActiveBeaconList in ascending accuracy order; null until the first rebuild, then
		/// replaced by a new array on each rebuild rather than edited.
		/// </summary>
		public static Data.Beacon[] SortableActiveBeaconList;
		public static Data.Beacon ActiveBeacon;
        /// <summary>
        /// Event controller
        /// </summary>
        public static BeaconEvents Events = new BeaconEvents();
        public static event EventHandler CreateBeaconEvents;

		public static System.Timers.Timer Timer;
		/// <summary>
		/// True only while a pass holds the lock. Monitor locks are re-entrant, so SetData sees it
		/// true only when called on the same thread during a pass, such as from an event handler,
		/// and it then puts the scan in BufList.
		/// </summary>
		private static bool update = false;
		private static List<Data.Beacon[]> BufList = new List<Data.Beacon[]>();
		/// <summary>
		/// The timer's pass and a scan run on different threads; each holds this lock while it
		/// changes the lists.
		/// </summary>
		private static readonly object passLock = new object();

        static BeaconActivity()
        {
			if(CreateBeaconEvents != null)
				CreateBeaconEvents(Events,new EventArgs());
        }

		public static void Init()
		{
			Notification.Init ();

			// 60000 ms, so the stale-beacon pass runs once a minute.
			Timer = new System.Timers.Timer(60000);
			Timer.Elapsed += (sender, e) => {
				// A scan that arrives while this pass runs waits for the lock.
				lock (passLock) {
					update = true;
					// The order before the change is copied so that Check can compare it with the
					// rebuilt array.
					var _tmp = new Data.Beacon[0]; 
					if (SortableActiveBeaconList != null) {
						_tmp = new Data.Beacon[SortableActiveBeaconList.Length];
						SortableActiveBeaconList.CopyTo (_tmp, 0);
					}
					foreach (var item in _tmp) {
						// Example: LastUpdate 10:00:00 and a pass at 10:01:30 gives 10:01:00 <
						// 10:01:30, so the beacon leaves the active set while its AvalibleList
						// entry stays.
						if( AvalibleList[item]!=null && AvalibleList[item].LastUpdate.AddMinutes(1) < DateTime.Now)
						{
							ActiveBeaconList.Remove(item);
						}
					}
					setSortableArray();
					Check(_tmp);
					update=false;
				}
			};
			Timer.Start ();
		}

		public static bool CheckBeacon(int BeaconId){
			if (SortableActiveBeaconList != null) {
				foreach (var item in SortableActiveBeaconList) {
					if( BeaconId == item.Id)
						return true;
				}
			}			
			return false;
		}

		public static Data.Beacon[] GetSortable(){
			return (SortableActiveBeaconList == null ? new Data.Beacon[0] : SortableActiveBeaconList);
		}

		/// <summary>
		/// ChangeActiveBeaconList is raised when the sequence of Ids differs from the snapshot, and
		/// ChangeActiveBeacon only when the first Id has also changed. Callers rebuild
		/// SortableActiveBeaconList before calling this.
		/// </summary>
		private static void Check(Data.Beacon[] _tmp)
		{
				if (checkAllUpdate (_tmp)) {
					Events.OnChangeActiveBeaconList (new BeaconsEventArgs (SortableActiveBeaconList));
					Console.WriteLine ("bg update all");
					if (checkFirstUpdate (_tmp)) {
						Events.OnChangeActiveBeacon (new BeaconEventArgs (SortableActiveBeaconList [0],SortableActiveBeaconList));
						Console.WriteLine ("bg update one");
					}
				}
		}

		/// <summary>
		/// Raises ChangeActiveBeacon for the given beacon with no siblings, without touching the
		/// lists or taking the lock.
		/// </summary>
		public static void SetDataBackground(Data.Beacon Beacon){
			if (Beacon == null)
				return;
			
			Events.OnChangeActiveBeacon (new BeaconEventArgs (Beacon, null));
		}

		/// <summary>
		/// Removes one beacon from the active set; only when it was present does this rebuild the
		/// ranking and compare it with the snapshot.
		/// </summary>
		public static void UnsetDataBackground(Data.Beacon Beacon){
			if (Beacon == null)
				return;
			lock (passLock) {
				var _tmp = new Data.Beacon[0];
				if (SortableActiveBeaconList != null) {
					_tmp = new Data.Beacon[SortableActiveBeaconList.Length];
					SortableActiveBeaconList.CopyTo (_tmp, 0);
				}

				if (ActiveBeaconList.ContainsKey (Beacon)) {
					ActiveBeaconList.Remove(Beacon);
					setSortableArray();
					Check(_tmp);
				}
			}
		}

		/// <summary>
		/// Достаем все маячки
		/// </summary>
		public static void SetData(Data.Beacon[] array){
			// An empty scan changes nothing: no counters move and no events fire.
			if (array.Length == 0)
				return;
			// A scan waits while the timer's pass holds the lock.
			lock (passLock) {
				if (update) {
					BufList.Add (array);
					return;
				} else {
					update = true;
				}
				
			
				var _tmp = new Data.Beacon[0]; 
				if (SortableActiveBeaconList != null) {
					_tmp = new Data.Beacon[SortableActiveBeaconList.Length];
					SortableActiveBeaconList.CopyTo (_tmp, 0);
				}
				foreach (var item in array) {
					if (array != null) {
						setAvalible(item);
					}
                }
				setSortableArray ();
				Check(_tmp);
				// ChangeSortable is raised after every non-empty scan, even when the order is
				// unchanged.
				Events.OnChangeSortable(new BeaconsEventArgs( SortableActiveBeaconList));
				Console.WriteLine ("=====");
				// Logs each ranked beacon as Id, Minor, Accuracy and stored sort value, in that
				// order.
				foreach (var item in SortableActiveBeaconList) {
					Console.WriteLine ("{0}-{2}-{1}-{3}", item.Id, item.Accuracy, item.Minor, ActiveBeaconList[item]);
				}

				update = false;
			}
		}

		public static BeaconEventArgs GetBeaconEventArgs()
		{
			if (SortableActiveBeaconList != null && SortableActiveBeaconList.Length > 0)
				return new BeaconEventArgs (SortableActiveBeaconList [0], SortableActiveBeaconList);
			else
				return null;
		}
		public static BeaconsEventArgs GetBeaconsEventArgs()
		{
			if (SortableActiveBeaconList != null && SortableActiveBeaconList.Length > 0)
				return new BeaconsEventArgs (SortableActiveBeaconList);
			else
				return null;
		}
		#region ArrayMethods
		/// <summary>
		/// Old empty and new non-empty gives true; new empty gives false, so emptying the list
		/// raises no event; different lengths give true; otherwise any Id that differs at the same
		/// index gives true, e.g. old [A,B] against new [B,A].
		/// </summary>
		private static bool checkAllUpdate(Data.Beacon[] old){
			if (old.Length == 0 && SortableActiveBeaconList.Length != 0)
				return true;
			if (old.Length != 0 && SortableActiveBeaconList.Length == 0)
				return false;
			if (old.Length != SortableActiveBeaconList.Length)
				return true;

			for (int i = 0; i < SortableActiveBeaconList.Length; i++) {
				if (SortableActiveBeaconList [i].Id != old [i].Id)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reached only after checkAllUpdate returned true, which needs a non-empty new array, so
		/// index 0 exists.
		/// </summary>
		private static bool checkFirstUpdate(Data.Beacon[] old){
			if (old.Length == 0 || (old [0].Id != SortableActiveBeaconList [0].Id))
				return true;
			return false;
		}

		/// <summary>
		/// RoundAccuracy is read before checkUpdates runs, and that value is the one stored on
		/// promotion. Promotion and demotion both call clearParam so counting starts again; between
		/// the two thresholds the active set is left unchanged.
		/// </summary>
		private static void setAvalible(Data.Beacon Beacon){
			if (!AvalibleList.ContainsKey (Beacon)) {
				AvalibleList.Add (Beacon, new AvalibleBeacon (Beacon.Accuracy));
			} else {
				AvalibleList [Beacon].setAccuracy (Beacon.Accuracy);
			}
			var RoundAccuracy = AvalibleList [Beacon].RoundAccuracy;
			var Check = AvalibleList [Beacon].checkUpdates (TrueCountUpdate);
			if (Check && AvalibleList[Beacon].CountUpdates >= TrueCountUpdate) {
				setToActiveList (Beacon, RoundAccuracy);
				AvalibleList [Beacon].clearParam ();
			} else if (!Check && AvalibleList[Beacon].CountUpdates > FalseCountUpdate){
				unsetToActiveList (Beacon);
				AvalibleList [Beacon].clearParam ();
			}

		}

		private static void setToActiveList(Data.Beacon Beacon, Double accuracy){
			if (ActiveBeaconList.ContainsKey (Beacon)) {
				ActiveBeaconList [Beacon] = accuracy;
			} else {
				ActiveBeaconList.Add (Beacon, accuracy);
			}
		}

		private static void unsetToActiveList(Data.Beacon Beacon){
			if (ActiveBeaconList.ContainsKey (Beacon)) {
				ActiveBeaconList.Remove (Beacon);
			}
		}

		/// <summary>
		/// Selection-style sort ascending by stored accuracy: for values 2.0, 0.5, 1.0 the result
		/// is 0.5, 1.0, 2.0. The array is sorted before it replaces the old one, so readers on other
		/// threads never see it half built.
		/// </summary>
		private static void setSortableArray(){
			// Keys are taken in the dictionary's enumeration order, which settles the order of
			// equal values because the comparison below is strict.
			var sortable = new Data.Beacon[ActiveBeaconList.Count];
			int j = -1;
			foreach (var item in ActiveBeaconList) {
				j++;
				sortable [j] = item.Key;
			}
			for (int i = 0; i < sortable.Length; i++) {
				// p is the value now at position i; each later, smaller value is swapped in and
				// becomes p, so position i ends up holding the smallest remaining value.
				double p = ActiveBeaconList [sortable [i]];
				for (int f = i + 1; f < sortable.Length; f++) {
					var p2 = ActiveBeaconList[sortable[f]];
					if (p > p2) {
						var t = sortable[f];
						sortable[f] = sortable[i];
						sortable [i] = t;
						p = p2;
					}
				}
			}
			SortableActiveBeaconList = sortable;
		}
		#endregion
    }
	/// <summary>
	/// Each raise method copies the delegate to a local first, so a handler removed on another
	/// thread between the null test and the call cannot cause a call through null.
	/// </summary>
	public class BeaconEvents
	{
		public event EventHandler<BeaconsEventArgs> ChangeSortable;

		public virtual void OnChangeSortable(BeaconsEventArgs e) {
			var handler = ChangeSortable;
			if (handler != null) 
				handler(this, e);
		}
		public event EventHandler<BeaconEventArgs> ChangeActiveBeacon;

		public virtual void OnChangeActiveBeacon(BeaconEventArgs e) {
			var handler = ChangeActiveBeacon;
			if (handler != null) 
				handler(this, e);
		}
		public event EventHandler<BeaconsEventArgs> ChangeActiveBeaconList;

		public virtual void OnChangeActiveBeaconList(BeaconsEventArgs e) {
			var handler = ChangeActiveBeaconList;
			if (handler != null) 
				handler(this, e);
		}
	} 
	public class BeaconEventArgs
	{	
		public Data.Beacon Beacon;
		public Data.Beacon[] BeaconSiblings;

		public BeaconEventArgs(Data.Beacon Beacon, Data.Beacon[] BeaconSiblings){
			this.Beacon = Beacon;
			if (BeaconSiblings != null) {
				// Siblings are the entries after the first, at most two: length 5 or 4 gives 2
				// (indexes 1 and 2), length 3 gives 2, length 2 gives 1, and length 1 gives none.
				int l = (BeaconSiblings.Length > 3 ? 2 : BeaconSiblings.Length-1);
				this.BeaconSiblings = new Data.Beacon[l];
				for (int i = 1; i <= this.BeaconSiblings.Length; i++) {
					this.BeaconSiblings [i - 1] = BeaconSiblings [i];
				}
			}
		}
	}
	public class BeaconsEventArgs{
		public Data.Beacon[] Beacons;
		/// <summary>
		/// Stores the array reference; rebuilds assign a new array rather than editing this one, so
		/// a handler's array stays as it was.
		/// </summary>
		public BeaconsEventArgs(Data.Beacon[] Beacons){
			this.Beacons = Beacons;
		}
	}
}
