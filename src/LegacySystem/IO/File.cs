/*
 * Declares an empty File class that has only a parameterless constructor.
 */
namespace LegacySystem.IO {
    public class File {
      public File(){}
		}
}
