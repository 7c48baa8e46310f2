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
		public IMG(int width, int height, int planes)
		{
			data = GC.AllocateArray<byte>(12 + planes * height * width, true);
			Buffer.BlockCopy(new[] { width, height, planes }, 0, data, 0, 12);
		}

		public byte this[int plane, int x, int y] => data[12 + (plane * BitConverter.ToInt32(data, 4) + y) * BitConverter.ToInt32(data, 0) + x];
	}
}
