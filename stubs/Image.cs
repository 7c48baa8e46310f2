// Stand-in for the SDK's image library Cvb.Image, laid out as in shared/DESIGN.md.
using System;
using System.Runtime.InteropServices;

namespace Cvb.Image
{
	public class OBJ
	{
		protected byte[] data;

		public IntPtr ToIntPtr()
		{
			return Marshal.UnsafeAddrOfPinnedArrayElement(data, 0);
		}
	}

	public class IMG : OBJ
	{
		readonly int width, height;

		public IMG(int width, int height, int planes)
		{
			this.width = width;
			this.height = height;
			data = GC.AllocateArray<byte>(12 + planes * height * width, true);
			Buffer.BlockCopy(new[] { width, height, planes }, 0, data, 0, 12);
		}

		public byte this[int plane, int x, int y] => data[12 + (plane * height + y) * width + x];
	}
}
