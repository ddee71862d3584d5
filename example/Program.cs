using System;
using System.IO;
using UnityEngine;

// The start: builds the scene, shows the first frame, then plays the commands typed on standard input.
Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Property.BundleIdentifier);
GameScene.Build();
Engine.Step();
Host.Run("show");
string line;
while ((line = Console.ReadLine()) != null) {
	Host.Run(line);
}
