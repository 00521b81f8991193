/*
 * Plain data holder for one transaction history entry: its time as a DateTime and as a ready-made
 * string, the service name, the amount and a description.
 */
using System;
using UnityEngine;

namespace CytaLor{
	public class MonoPolyTransHistoryModel {
	    public DateTime CreatedTime;
	    public string ServiceName;
	    public long Amount;
	    public string Description;
	    public string CreateTimeString;
	}
}
