using UnityEngine;

// The car's component, which UserGuide1 looks up on PlayerCar; nothing calls a member of it.
public class Player : MonoBehaviour
{
}
