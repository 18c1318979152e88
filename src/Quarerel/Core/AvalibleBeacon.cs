/*
 * Tracks one beacon's last usable accuracy reading and how many of its updates were invalid,
 * stamping each update's time.
 */
using System;

namespace Quarerel.Core
{
	public class AvalibleBeacon
	{
		public double RoundAccuracy;
		public int CountInvalidAccuracy;
		public int CountUpdates;
		public DateTime LastUpdate;

		public AvalibleBeacon (double Accuracy)
		{
			this.RoundAccuracy = Accuracy;
			this.CountInvalidAccuracy = 0;
			this.CountUpdates = 1;
		}
		public void setAccuracy(double Accuracy){
			LastUpdate = DateTime.Now;
			this.CountUpdates += 1;
			// Exactly 1000 marks an invalid reading and keeps the previous RoundAccuracy;
			// Beacon.GetLocalBeacon maps -1 to 1000.
			if (Accuracy == 1000) {
				this.CountInvalidAccuracy += 1;
			} else {
				this.RoundAccuracy = Accuracy;
			}
		}
		public bool checkUpdates(int count){
			// More than half invalid fails, e.g. 3 of 5 gives 0.6.
			if ((double)CountInvalidAccuracy / count > 0.5) {
				return false;
			} else {
				return true;
			}
		}
		public void clearParam(){
			this.CountUpdates = 0;
			this.RoundAccuracy = 0;
			this.CountInvalidAccuracy = 0;
		}
	}
}
