// Console host: builds the scenes, runs the frames and reads the commands, one a line, until quit.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.SceneBuilder = Scenes.Build;
Application.LoadLevel (EncryptManager.getInstance().decode("JgAICQ=="));
Engine.Step (Commands.Frame);
string line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	try {
		Commands.Run (line);
	} catch (Exception e) {
		e = e.InnerException ?? e;
		Console.WriteLine (e.GetType ().Name + ": " + e.Message);
	}
}

