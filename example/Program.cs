// The start: loads the first scene and plays the commands read from standard input.
using System;
using UnityEngine;

Scenes.Register();
Engine.LoadSceneNow(0);
new Host().Run(Console.In);
