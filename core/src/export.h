// Export macro for the functions that Ixritra.Client.Global.Algorithm imports from
// Ixritra.Client.Core.dll. Names, parameter order and types match the C# declarations exactly;
// C# out/ref double is double*, int is int.
#pragma once

#if defined(_WIN32)
#define IXRITRA_EXPORT extern "C" __declspec(dllexport)
#else
#define IXRITRA_EXPORT extern "C" __attribute__((visibility("default")))
#endif
