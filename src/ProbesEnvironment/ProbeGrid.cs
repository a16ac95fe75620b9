/*
 * Holds serializable probe-grid data: a region given by a center and size, and a list of probes,
 * each with six direction colours, brightness, saturation and a position.
 */
using System;
using UnityEngine;

namespace ProbesEnvironment
{
	[Serializable]
	public class Grid
	{
	
		public bool gizmo;
		public Vector3 center;
		public Vector3 size;

		public string name = String.Empty;
		
		
		public Probe[] probes = new Probe[] { };
		
		/// <summary>
		/// Copies the probes into an ArrayList, appends, and stores a new array, so earlier
		/// references to the old array stay unchanged.
		/// </summary>
		public void AddProbe(Probe probe)
		{
			
			System.Collections.ArrayList tempArray = new System.Collections.ArrayList (probes);
			tempArray.Add (probe);
			probes = tempArray.ToArray (typeof(Probe)) as Probe[];
			
			
		}
		
		/// <summary>
		/// Removes only the first element that Equals the argument, which for Probe means the same
		/// reference; if none matches, the contents are unchanged but the array is still rebuilt.
		/// </summary>
		public void DeleteProbe(Probe probe)
		{
			
			System.Collections.ArrayList tempArray = new System.Collections.ArrayList (probes);
			tempArray.Remove (probe);
			probes = tempArray.ToArray (typeof(Probe)) as Probe[];
			
			
		}
		
	}
	
	
	
	
	[Serializable]
	public class Probe
	{
		public Color colorX;
		public Color colorY;
		public Color colorZ;
		public Color colorNX;
		public Color colorNY;
		public Color colorNZ;
		public float brightnessProbe = 1;
		public float saturationProbe = 1;
		public Vector3 position = Vector3.zero;
	}
}
