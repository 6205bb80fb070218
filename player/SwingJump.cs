/*
 * Builds the swing jump scene: a Canvas with a CanvasFollower, a Character raised 200 with a spawn
 * point 300 below it, a joystick, a shoe prefab under an inactive root, and buttons for PlayStart
 * and OnPlayButton.
 */
using UnityEngine;
using SwingJump;

public static partial class Scenes
{
    static void SwingJump()
    {
        var canvas = Add<Canvas>("Canvas", null);
        canvas.gameObject.AddComponent<CanvasFollower>();
        var character = Add<Character>("Character", canvas.transform, 0f, 200f);
        character.canvas = canvas;
        character.spawnPoint = Node("SpawnPoint", character.transform, 0f, -300f).transform;
        character.joystick = Add<UltimateJoystick>("Joystick", canvas.transform, -600f, -300f);
        character.jumpObjectPrefab = Add<Shoes>("Shoe", Prefabs()).gameObject;
        Button(canvas.transform, character.PlayStart);
        Button(canvas.transform, character.OnPlayButton);
    }
}
