/*
 * Declares sequential-layout structures that mirror the Windows SetupAPI and HID structures for
 * listing device interfaces, reading a device path and querying HID attributes and capabilities,
 * so they can be passed to native calls through P/Invoke. The order of the fields and the
 * SizeConst lengths set each structure's native size.
 */
using System;
using System.Runtime.InteropServices;

namespace SoftKeyYT88Helper
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct GUID
	{
		/// <summary>
		/// The four arrays add up to 16 bytes, the size of a GUID, and must have exactly these
		/// lengths when the structure is marshaled.
		/// </summary>
		[MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,SizeConst=4)] public byte[] Data1; 
		[MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,SizeConst=2)] public byte[] Data2;
		[MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,SizeConst=2)] public byte[] Data3;
		[MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,SizeConst=8)] public byte[] Data4; 

	}
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct SP_DEVICE_INTERFACE_DETAIL_DATA
	{
		/// <summary>
		/// Like the other cbSize and Size fields here, this is set by the caller to the structure
		/// size the native call expects before the call.
		/// </summary>
		public int cbSize; 
		/// <summary>
		/// A fixed 255-byte buffer; a longer device path does not fit.
		/// </summary>
		[MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,SizeConst=255)] public byte[] DevicePath;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SP_INTERFACE_DEVICE_DATA 
	{ 
		public int cbSize; 
		public GUID InterfaceClassGuid; 
		public int Flags; 
		public System.IntPtr Reserved; 

	} 
	[StructLayout(LayoutKind.Sequential)]
	public struct SP_DEVINFO_DATA 
	{ 
		public int cbSize; 
		public GUID ClassGuid; 
		public int DevInst; 
		public System.IntPtr Reserved; 

	} 

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct HIDD_ATTRIBUTES
	{
		public Int32 Size; 
		public UInt16 VendorID;
		public UInt16 ProductID;
		public UInt16 VersionNumber; 

	}
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct HIDP_CAPS 
	{ 
		public Int16 Usage; 
		public Int16 UsagePage; 
		public Int16 InputReportByteLength; 
		public Int16 OutputReportByteLength; 
		public Int16 FeatureReportByteLength;
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=17)]
		public Int16[] Reserved; 
		public Int16 NumberLinkCollectionNodes; 
		public Int16 NumberInputButtonCaps; 
		public Int16 NumberInputValueCaps; 
		public Int16 NumberInputDataIndices; 
		public Int16 NumberOutputButtonCaps; 
		public Int16 NumberOutputValueCaps; 
		public Int16 NumberOutputDataIndices; 
		public Int16 NumberFeatureButtonCaps; 
		public Int16 NumberFeatureValueCaps; 
		public Int16 NumberFeatureDataIndices;
	}
 

}
