// Stand-in for the empty-file templates of the wrapmmgr wrapper (location, point, program, duct, PMV files).
// The real templates (the native file format) aren't available here: the content is empty, so a file
// made from it is not opened by the native stand-in.
namespace wrapmmgr
{
	public class LocFile { public byte[] GetFileContent() { return new byte[0]; } }
	public class PoiFile { public byte[] GetFileContent() { return new byte[0]; } }
	public class PrgFile { public byte[] GetFileContent() { return new byte[0]; } }
	public class RltFile { public byte[] GetFileContent() { return new byte[0]; } }
	public class RLT2File { public byte[] GetFileContent() { return new byte[0]; } }
	public class PmvFile { public byte[] GetFileContent() { return new byte[0]; } }
}
