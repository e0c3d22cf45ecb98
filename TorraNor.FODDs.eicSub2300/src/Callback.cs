/*
 * Wraps an optional IfoCallBack, passing progress calls through when one is present and keeping a
 * running total that the Increment methods add to before reporting it.
 */
using System;

namespace TorraNor.FODDs.eicSub2300
{
	internal class Callback : TorraNor.COM.FODM.IfoCallBack
    {
        private TorraNor.COM.FODM.IfoCallBack _callback = null;
        private double _progress = 0;

        public Callback(TorraNor.COM.FODM.IfoCallBack callback) { _callback = callback; }
        /// <summary>
        /// Starting from zero, three calls report 1, 2 and then 3.
        /// </summary>
        public bool Increment() { _progress++; return Progress(_progress); }
        public bool Increment(double increment) { _progress+=increment; return Progress(_progress); }
        public void EndProgress() { if (_callback != null) _callback.EndProgress(); }
        /// <summary>
        /// With no wrapped callback this always returns true.
        /// </summary>
        public bool Progress(double dValue) { return ((_callback != null) ? _callback.Progress(dValue) : true); }
        public void StartProgress(TorraNor.COM.FODM.FODM_ProgressTypes eType, double dMin, double dMax)
        {
            if (_callback != null) _callback.StartProgress(eType, dMin, dMax);
        }
		
    }
}
