using System;
using System.Linq;
using UnityEngine;

// The level as a saved scene holds it: PlayerCar with its Player, and the guide object whose hints
// are its children, saved inactive. Its first frame opens it.
public class Level
{
    public readonly GameObject Car = new GameObject("PlayerCar");
    public readonly GameObject Guide = new GameObject("Guide");
    private readonly Transform[] hints;

    public Level(string guide)
    {
        FrameLoop.Clear();
        Car.AddComponent<Player>();
        string[] names = guide == "UserGuide1"
            ? new[] { "LeftJoystick", "RightJoystick", "ParkingPlace" }
            : Enumerable.Range(0, 7).Select(i => "Hint" + i).ToArray();
        hints = names.Select(name => new GameObject(name).transform).ToArray();
        foreach (Transform hint in hints)
        {
            hint.gameObject.SetActive(false);
            hint.SetParent(Guide.transform);
        }
        if (guide == "UserGuide1")
        {
            Guide.AddComponent<UserGuide1>().PlayerCar = Car;
            return;
        }
        UserGuide userGuide = Guide.AddComponent<UserGuide>();
        userGuide.GuideObject = hints;
        userGuide.PlayerCar = Car;
    }

    public void Move(float dx, float dy, float dz = 0)
    {
        Vector3 p = Car.transform.position;
        Car.transform.position = new Vector3 { x = p.x + dx, y = p.y + dy, z = p.z + dz };
    }

    public void Turn(float degrees) => Car.transform.rotation = new Quaternion { z = (float)Math.Sin(degrees * Math.PI / 360) };

    // One frame that lasts the given seconds; returns the names of the hints on show.
    public string Run(float seconds = 0)
    {
        FrameLoop.Run(seconds);
        return string.Join(" ", hints.Where(h => h.gameObject.activeSelf).Select(h => h.gameObject.name));
    }
}
