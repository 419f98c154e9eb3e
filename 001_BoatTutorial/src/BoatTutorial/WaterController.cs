/*
 * Supplies water heights for triangle math. WaterController publishes itself in the static current
 * field during Start, and each TriangleData built afterwards asks it how far the triangle's center
 * lies from the water. GetWaveYPos returns 0, so DistanceToWater yields position.y itself.
 */
using UnityEngine;

using BoatTutorial;

public class WaterController : MonoBehaviour
{
  public static WaterController current;
  public bool isMoving;
  public float scale = 0.1f;
  public float speed = 1f;
  public float waveDistance = 1f;
  public float noiseStrength = 1f;
  public float noiseWalk = 1f;

  private void Start()
  {
    current = this;
  }

  public float GetWaveYPos(Vector3 position, float timeSinceStart)
  {
    return 0;
  }

  public float DistanceToWater(Vector3 position, float timeSinceStart)
  {
    float heightOffset = GetWaveYPos(position, timeSinceStart);
    float positionYWithoutHeight = position.y - heightOffset;

    return positionYWithoutHeight;
  }
}

namespace BoatTutorial
{
  public struct TriangleData
  {
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;
    public Vector3 center;
    public float distanceToSurface;
    public Vector3 normal;
    public float area;

    public TriangleData(
      Vector3 p1,
      Vector3 p2,
      Vector3 p3
    )
    {
      this.p1 = p1;
      this.p2 = p2;
      this.p3 = p3;
      this.center = (p1 + p2 + p3) / 3;
      // Needs current to be set by Start first. Abs drops whether the center lies above or below
      // the water.
      this.distanceToSurface = Mathf.Abs(WaterController.current.DistanceToWater(this.center, Time.time));
      this.normal = Vector3.Cross(p2 - p1, p3 - p1).normalized;

      float a = Vector3.Distance(p1, p2);
      float b = Vector3.Distance(p3, p1);

      // Half of two sides times the sine of their angle: sides 2 and 3 at 90° give an area of 3.
      this.area = a * b * Mathf.Sin(Vector3.Angle(p2 - p1, p3 - p1) * Mathf.Deg2Rad) / 2;
    }
  }
}
