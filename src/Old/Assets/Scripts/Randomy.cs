/*
 * Static wrappers over UnityEngine.Random, seeded from Environment.TickCount; the integer versions
 * never return max, while the float version can.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;

public class Randomy
{
  public static void Seed()
  {
    Random.seed = Environment.TickCount;
  }

  public static int RandomInt(int min, int max)
  {
    return Random.Range(min, max);
  }

  public static uint RandomUInt(uint min, uint max)
  {
    return (uint)Random.Range((int)min, (int)max);
  }

  public static float RandomFloat(float min, float max)
  {
    return Random.Range(min, max);
  }
}
