// The engine stand-in's internals (a Text's built vertices and the like) are readable by the tests.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
