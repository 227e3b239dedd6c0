/*
 * Holds a gun's shot offsets and firing angles, as two lists meant to be read by index. The
 * eight-argument constructor always stores four angles but keeps only non-zero points, while the
 * parameterless one leaves both lists empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelativeShotPoints 
{
    public List<Vector2> shotPoints;
    public List<int> shotAngles;
	public RelativeShotPoints()
    {
        shotPoints = new List<Vector2>(0);
        shotAngles = new List<int>(0);
    }

    public RelativeShotPoints(Vector2 s1, Vector2 s2, Vector2 s3, Vector2 s4, int a1, int a2, int a3, int a4)
    {
        shotPoints = new List<Vector2>();
        shotAngles = new List<int>();

        shotAngles.Add(a1);
        shotAngles.Add(a2);
        shotAngles.Add(a3);
        shotAngles.Add(a4);

        // A zero vector marks an unused slot. A zero point in the middle would shift later points
        // onto earlier angles.
        if (s1 != Vector2.zero)
        {
            shotPoints.Add(s1);
        }
        if (s2 != Vector2.zero)
        {
            shotPoints.Add(s2);
        }
        if (s3 != Vector2.zero)
        {
            shotPoints.Add(s3);
        }
        if (s4 != Vector2.zero)
        {
            shotPoints.Add(s4);
        }
    }
}
