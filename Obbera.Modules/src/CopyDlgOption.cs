/*
 * The choices a copy dialog can report, from cancelling to inserting children.
 */
namespace Obbera.Modules
{
   public enum CopyDlgOption
   {
      Cancel,CopyReplace,DontCopy,CopyButKeepBoth,InsertChildren
   }
}
