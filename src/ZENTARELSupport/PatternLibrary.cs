using System;
using System.Collections;

namespace ZENTARELSupport
{
	/// <summary>
	/// The firework patterns of a show, each known by its name.
	/// </summary>
	public class PatternLibrary
	{
		private ArrayList patterns;

		public PatternLibrary()
		{
			patterns = new ArrayList();
		}

		public int GetPatternCount()
		{
			return patterns.Count;
		}

		public Pattern GetPattern(int index)
		{
			return (Pattern)patterns[index];
		}

		public Pattern GetPattern(string name)
		{
			// The first pattern with this name is used, or null if none has it.
			int index = GetPatternIndex(name);
			if (index == -1)
				return null;
			return GetPattern(index);
		}

		public int GetPatternIndex(string name)
		{
			// Names are compared case-sensitively. Since AddPattern accepts a name already
			// present, a later pattern with the same name is never found by name.
			for (int i=0; i<patterns.Count; i++)
				if (GetPattern(i).Name == name)
					return i;
			return -1;
		}

		public void AddPattern(string name)
		{
			Pattern pattern = new Pattern();
			pattern.Name = name;
			patterns.Add(pattern);
		}

		public void SetPattern(int index, Pattern pattern)
		{
			// The index must be in range. The pattern is stored as given, with no check on its
			// name.
			patterns[index] = pattern;
		}
	}

	/// <summary>
	/// A pattern: its stars (dots) drawn on a square picture, built for a shell caliber.
	/// </summary>
	public class Pattern
	{
		public string Name;
		public int BuiltCaliber;
		private ArrayList dots;

		public Pattern()
		{
			Name = "";
			// This is the caliber a new pattern counts as built for until it is set.
			BuiltCaliber = 100;
			dots = new ArrayList();
		}

		public int GetDotCount()
		{
			return dots.Count;
		}

		public PatternDot GetDot(int index)
		{
			return (PatternDot)dots[index];
		}

		/// <summary>Adds a dot (place and size as fractions of the picture) and returns its index.</summary>
		public int AddDot(float x, float y, float size, string particleType)
		{
			PatternDot dot = new PatternDot();
			dot.x = x;
			dot.y = y;
			dot.size = size;
			dot.particleType = particleType;
			// ArrayList.Add returns the new dot's index, which is the count before adding.
			return dots.Add(dot);
		}

		/// <summary>Whether a dot lies closer to (x, y) than radius from its edge: a dot of that radius there would cover it.</summary>
		public bool CheckDot(float x, float y, float radius)
		{
			foreach (PatternDot dot in dots)
			{
				// The two circles overlap when the centres are closer than the sum of the radii,
				// compared as squares to avoid a square root. Example: a dot of size 0.2 at (0.5,
				// 0.5) and radius 0.1 give a reach of 0.2, so (0.65, 0.5) at distance 0.15 counts.
				// Exactly touching does not count.
				float reach = radius + dot.size/2.0f;
				if ((dot.x-x)*(dot.x-x) + (dot.y-y)*(dot.y-y) < reach*reach)
					return true;
			}
			return false;
		}

		/// <summary>The index of the dot drawn at (x, y), the topmost one, or -1.</summary>
		public int GetDotFromPosition(float x, float y)
		{
			// Searching from the end returns the dot added last, the one drawn on top.
			for (int i=dots.Count-1; i>=0; i--)
			{
				PatternDot dot = GetDot(i);
				// size*size/4 is the squared radius. A point on the edge counts.
				if ((dot.x-x)*(dot.x-x) + (dot.y-y)*(dot.y-y) <= dot.size*dot.size/4.0f)
					return i;
			}
			return -1;
		}

		public void DeleteDot(int index)
		{
			// The index of every later dot drops by one.
			dots.RemoveAt(index);
		}

		public void ClearDots()
		{
			dots.Clear();
		}
	}

	/// <summary>
	/// A star of a pattern: its centre and size as fractions of the picture, its eight colours (0xRRGGBB),
	/// its tail length and particle type.
	/// </summary>
	public class PatternDot
	{
		public float x, y, size;
		/// <summary>
		/// All eight colours start at 0.
		/// </summary>
		public int[] colors = new int[8];
		public int tailLength = 1;
		public string particleType = "";
	}
}
