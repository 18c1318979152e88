/*
 * Pages a fixed set of fragments. Page N is titled from the Nth DayMonth entry, as its Day and
 * Month joined by a single space.
 */
using Android.Support.V4.App;
using System;
using System.Collections.Generic;

namespace Belvavia.Droid
{
    public class GenericFragmentPagerAdapter : FragmentPagerAdapter
    {
        private readonly Fragment[] _fragments;
        private List<DayMonth> days;

        public GenericFragmentPagerAdapter(FragmentManager fm,List<DayMonth> _days, params Fragment[] fragments)
            : base(fm)
        {
            _fragments = fragments;
            days = _days;
        }

		public override int Count
		{
			get { return _fragments.Length; }
		}

		public override Fragment GetItem(int position)
		{
			return _fragments[position];
		}
		public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
		{
            // The days list must hold at least as many entries as there are fragments, or a title
            // lookup is out of range.
            return new Java.Lang.String(days[position].Day + " " + days[position].Month);
		}
	}
}
