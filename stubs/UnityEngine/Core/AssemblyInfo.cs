// Engine stand-in: the tests do a scene's part, so they may set what an asset holds (a clip's length) and what
// the device reports (its language).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
