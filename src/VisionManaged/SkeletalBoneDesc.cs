/*
 * Holds one bone's name and parent index as listed by GetBones, plus a TreeNode that stays null
 * until something assigns it.
 */
using System.Windows.Forms;

namespace VisionManaged
{
  public class SkeletalBoneDesc
  {
    public TreeNode TreeNode;
    public string Name;
    public int iParent;

    public SkeletalBoneDesc(string name, int parent)
    {
      Name = name;
      iParent = parent;
      TreeNode = null;
    }
  }
}
