// The host's part: builds one scene in code, then plays frames from typed lines such as "60 W".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Builds one scene of boxes and scripted objects, then plays input lines until standard input
// ends. Each valid line holds its keys for the given number of 1/60 s frames, releases them and
// prints the scene. Make and Print share the objects list, so only objects made through Make are
// printed, in creation order.
var objects = new List<GameObject>();
var cube = new Vector3(1, 1, 1);
// A layer index, not a mask: the masks below use 1 << ground, so with layer 8 they are 256 and
// match only boxes on that layer (Ground, Wall, Block2D).
int ground = LayerMask.NameToLayer("Ground");
GameObject Make(string name, Vector3 position, Vector3? box = null, int layer = 0)
{
    var o = new GameObject(name) { layer = layer };
    o.transform.position = position;
    if (box != null) o.AddComponent<BoxCollider>().size = box.Value;
    objects.Add(o);
    return o;
}

Make("Ground", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), ground).tag = "Ground";
Make("Wall", new Vector3(0, 1.5f, 7), new Vector3(6, 3, 1), ground);
var player = Make("Player", new Vector3(0, 0.5f, 0), cube);
player.AddComponent<Rigidbody>();
player.AddComponent<PlayerScript>();
var camera = Make("Camera", new Vector3(0, 2.5f, 5));
var collision = camera.AddComponent<CameraCollision>();
collision.target = player.transform;
collision.collisionMask = 1 << ground;
Make("FollowCam", new Vector3(0, 5, -10)).AddComponent<CameraFollow>().target = player.transform;
Make("Drone", new Vector3(3, 3, 3)).AddComponent<FollowAbove>().target = player.transform;
Make("Homing", new Vector3(-8, 0.5f, -8)).AddComponent<HomingObject>().target = player.transform;
Make("Orbiter", new Vector3(3, 0.5f, 0)).AddComponent<OrbitMovement>().centerObject = player.transform;
Make("Walker", new Vector3(6, 0.5f, -3)).AddComponent<PlayerMovement>().cameraTransform = camera.transform;
var player2D = Make("Player2D", new Vector3(30, 5, 0), cube);
player2D.AddComponent<Rigidbody2D>();
player2D.AddComponent<PlayerMovement1>().groundLayer = 1 << ground;
Make("Block2D", new Vector3(33, 5, 0), new Vector3(1, 3, 1), ground);
var lift = Make("Lift", new Vector3(-5, 3, 0), cube);
lift.AddComponent<Rigidbody>().useGravity = false;
lift.AddComponent<SmoothYAxisMover>();
Make("Guard", new Vector3(3.15f, 0.15f, 7)).AddComponent<PreventPassingGround>().groundLayer = 1 << ground;
Make("Switch", Vector3.zero).AddComponent<SpaceToNextScene>();
SceneManager.sceneCountInBuildSettings = 3;

int frame = 0;
void Print()
{
    Console.WriteLine($"frame {frame} scene {SceneManager.GetActiveScene().buildIndex}");
    objects.ForEach(o => Console.WriteLine($"{o.name} {o.transform.position} forward {o.transform.forward}"));
}

Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // The first key word that is not an exact, case-sensitive KeyCode name, or null if all are
    // known; for "60 w" it is "w".
    string unknown = words.Skip(1).FirstOrDefault(w => !Enum.GetNames<KeyCode>().Contains(w));
    // When both parts are bad, the key is the one reported. A negative count plays no frames but
    // still prints.
    if (!int.TryParse(words[0], out int frames) || unknown != null)
    {
        Console.Error.WriteLine($"skipped \"{line}\": " + (unknown == null ? "the frame count is not a number" : "unknown key " + unknown));
        continue;
    }
    var keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToList();
    // Keys go down before the first frame and up after the last, so GetKeyDown sees a press only
    // in the first frame of the line.
    keys.ForEach(Input.Press);
    for (int i = 0; i < frames; i++, frame++) Engine.Frame(1f / 60);
    keys.ForEach(Input.Release);
    Print();
}
