using System.Runtime.CompilerServices;

// The tests read what the native objects hold through their internal state.
[assembly: InternalsVisibleTo("ElreRia.Tests")]
