using System;
using UnityEngine;

/// <summary>
/// The skid marks of every wheel, on the scene object /Skids. Each mark is one point of a strip,
/// kept in a ring of maxMarks entries, so the oldest marks are overwritten first.
/// </summary>
[Serializable]
public class Skidmarks : MonoBehaviour
{
	public int maxMarks = 1024;

	// Marks sit this far above the ground along its normal.
	public float groundOffset = 0.02f;

	// How many slots of the ring hold a mark (at most maxMarks), and the slot the next mark takes.
	public int markCount;

	public int nextIndex;

	public Vector3[] markPositions;

	public Vector3[] markNormals;

	public float[] markIntensities;

	/// <summary>
	/// For each mark, the index of the mark before it in its strip, or -1 where a strip starts.
	/// </summary>
	public int[] markLastIndices;

	public virtual void Awake()
	{
		markPositions = new Vector3[maxMarks];
		markNormals = new Vector3[maxMarks];
		markIntensities = new float[maxMarks];
		markLastIndices = new int[maxMarks];
		markCount = 0;
		nextIndex = 0;
	}

	/// <summary>
	/// Adds a mark at pos on ground with the given normal. lastIndex is the index this returned for
	/// the wheel's previous mark, joining the two into one strip; -1 starts a new strip. Returns the
	/// new mark's index, which the wheel passes back with its next mark.
	/// </summary>
	public virtual int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		int size = markPositions.Length;
		int curIndex = nextIndex % size;
		// The slot being overwritten now cannot be joined to.
		if (lastIndex == curIndex)
		{
			lastIndex = -1;
		}
		markPositions[curIndex] = pos + normal * groundOffset;
		markNormals[curIndex] = normal;
		markIntensities[curIndex] = intensity;
		markLastIndices[curIndex] = lastIndex;
		nextIndex = (curIndex + 1) % size;
		if (markCount < size)
		{
			markCount++;
		}
		return curIndex;
	}

	public virtual void Main()
	{
	}
}
