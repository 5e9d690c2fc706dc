// Stand-in for the program's own web server: starts it on --urls (default http://127.0.0.1:5180), serving
// --data (default Data/ beside the program) and storing what it is sent under --received (default Received/).
using System;
using System.IO;
using Microsoft.Extensions.Configuration;

var config = new ConfigurationBuilder().AddCommandLine(args).Build();
IxritraServer.StandInServer.Create(
    config["urls"] ?? "http://127.0.0.1:5180",
    config["data"] ?? Path.Combine(AppContext.BaseDirectory, "Data"),
    Path.GetFullPath(config["received"] ?? "Received")).Run();
