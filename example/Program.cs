using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene and hands it to the player loop, which reads the player's commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerLoop.Run(Console.In, Scene.Build());
    }
}
