/*
 * A Windows Forms launcher lets the user pick a screen resolution and three rendering flags, then
 * builds a native demo object through the XDemo library, writes those choices into its options
 * block, loads a data file and runs it. Main gets the module's instance handle and calls WinMain,
 * which shows Form1 until it closes. When the form loads it selects the first resolution, and each
 * selection is parsed into ScreenRes; Start reads ScreenRes and the check boxes, and Dispose later
 * destroys and frees the native object. Module also holds pointer-level helpers that copy, measure
 * and allocate native strings, locales and related structures at fixed byte offsets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

partial class Module
{
/// <summary>
/// Every import below binds to an entry point of the XDemo library, and
/// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack walk on each
/// call.
/// </summary>
[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void* memmove(void* p0, void* p1, uint p2);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void LockitRelease(std._Lockit* p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName, System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe std._Lockit* LockitAcquire(std._Lockit* p0, int p1);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void XDemoRun(XDemo* p0);

/// <summary>
/// The second argument is a null-terminated ANSI file name; _startButton_Click passes a copy from
/// StringToHGlobalAnsi and frees it as soon as this call returns.
/// </summary>
[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void XDemoLoad(XDemo* p0, sbyte* p1);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern void Sleep(uint p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void XOptionsInit(XOptions* p0, HINSTANCE__* p1, int p2);

/// <summary>
/// The returned pointer refers to the options block that _startButton_Click writes through before
/// loading and running.
/// </summary>
[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe XOptions* XDemoGetOptions(XDemo* p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void delete(void* p0);

/// <summary>
/// Both callers here follow it with delete when the memory itself should also be released.
/// </summary>
[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void XDemoDestroy(XDemo* p0);

/// <summary>
/// The @ prefix lets the C# keyword new serve as the method name; the argument is a size in bytes.
/// </summary>
[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void* @new(uint p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void XDemoSetText(XDemo* p0, sbyte* p1);

/// <summary>
/// Builds the demo in the block passed as p0, using the instance handle, show mode and owner
/// window, and returns the pointer that callers keep afterwards.
/// </summary>
[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName, System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe XDemo* XDemoCreate(XDemo* p0, HINSTANCE__* p1, int p2, HWND__* p3);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern int __CxxQueryExceptionSize();

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe int __CxxDetectRethrow(void* p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void StringBaseThrowLength(std._String_base* p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern unsafe void StringBaseThrowRange(std._String_base* p0);

[System.Runtime.InteropServices.DllImport("XDemo")]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute]
public static extern uint _WinMainCRTStartup();

public static unsafe void CharAssign(sbyte* _Left, sbyte* _Right)
{
*_Left = *_Right;
}

/// <summary>
/// Uses memmove, so overlapping ranges are allowed; the count is in bytes, which equals characters
/// because each character is one sbyte.
/// </summary>
public static unsafe sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count)
{
return (sbyte*)Module.memmove(_First1, _First2, _Count);
}

/// <summary>
/// The base is an empty one-byte struct, so there is nothing to copy and self is returned
/// unchanged.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public static unsafe std._Container_base* ContainerBaseCopy(std._Container_base* self, std._Container_base* _Right)
{
return self;
}

/// <summary>
/// Moves the single 4-byte value and sets the source to 0, so only the destination keeps it: a
/// source holding 7 leaves self at 7 and _Right at 0.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public static unsafe std._Timevec* TimevecCopy(std._Timevec* self, std._Timevec* _Right)
{
*(int*)self = *(int*)_Right;*(int*)_Right = 0;return self;
}

/// <summary>
/// Same transfer as TimevecCopy, leaving _Right at 0.
/// </summary>
public static unsafe std._Timevec* TimevecAssign(std._Timevec* self, std._Timevec* _Right)
{
*(int*)self = *(int*)_Right;*(int*)_Right = 0;return self;
}

/// <summary>
/// Stores the id value in the struct's single int.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public static unsafe std.locale.id* LocaleIdCreate(std.locale.id* self, uint _Val)
{
*(int*)self = (int)_Val;return self;
}

/// <summary>
/// The copy shares the source's implementation, and the count goes up so both locales hold a
/// reference to it.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public static unsafe std.locale* LocaleCopy(std.locale* self, std.locale* _Right)
{
int impl = *(int*)_Right;*(int*)self = impl;LocaleImplIncref(impl);return self;
}

/// <summary>
/// Bit 0 of flags decides whether the memory is freed too: flags 1 destroys and frees, flags 0 only
/// destroys; self is returned in both cases.
/// </summary>
public static unsafe void* XDemoDelete(XDemo* self, uint flags)
{
Module.XDemoDestroy(self);if ((flags & 1) != 0u)
{
Module.delete(self);
}
return self;
}

[System.STAThread]
public static unsafe int Main()
{
// WinMain reads neither the previous instance nor the command line; 10 is SW_SHOWDEFAULT.
return Module.WinMain((HINSTANCE__*)System.Runtime.InteropServices.Marshal.GetHINSTANCE(typeof(Module).Module).ToPointer(), null, null, 10);
}

/// <summary>
/// Application.Run blocks until Form1 closes, then WinMain returns 0 whatever happened in the form.
/// </summary>
public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
{
System.Windows.Forms.Application.Run(new DemoLauncher.Form1(hInstance, nCmdShow));
return 0;
}

/// <summary>
/// First puts self into the empty inline state (capacity 15, size 0, terminator at offset 4) so
/// StringAssign writes inline unless the text is long; a count of uint.MaxValue is clamped to the
/// whole of _Right.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public static unsafe std.basic_string* StringCopy(std.basic_string* self, std.basic_string* _Right)
{
*(int*)((byte*)self + 24) = 15;
*(int*)((byte*)self + 20) = 0;
*(sbyte*)((nint)self + 4) = 0;
StringAssign(self, _Right, 0u, uint.MaxValue);
return self;
}

/// <summary>
/// A capacity of 16 or more means the text is on the heap and offset 4 holds its pointer; otherwise
/// the text itself starts at offset 4, so a capacity of 15 returns self plus 4.
/// </summary>
public static unsafe sbyte* StringCStr(std.basic_string* self)
{
nint ptr;
if (16u <= (uint)(*(int*)((byte*)self + 24)))
{
ptr = *(int*)((byte*)self + 4);
}
else
{
ptr = (nint)self + 4;
}
return (sbyte*)ptr;
}

/// <summary>
/// The size at offset 20 counts characters without the terminating zero.
/// </summary>
public static unsafe uint StringSize(std.basic_string* self)
{
return (uint)(*(int*)((byte*)self + 20));
}

/// <summary>
/// Same inline-or-heap choice as StringCStr; StringAssign uses it to get the buffer it writes into.
/// </summary>
public static unsafe sbyte* StringMyPtr(std.basic_string* self)
{
nint ptr;
if (16u <= (uint)(*(int*)((byte*)self + 24)))
{
ptr = *(int*)((byte*)self + 4);
}
else
{
ptr = (nint)self + 4;
}
return (sbyte*)ptr;
}

/// <summary>
/// Stores nothing, since the struct is an empty one-byte placeholder.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
public static unsafe std._String_val* StringValCreate(std._String_val* self, std.allocator* _Al)
{
return self;
}

[System.Runtime.CompilerServices.SpecialName]
public static unsafe std.allocator* AllocatorCopy(std.allocator* self, std.allocator* _Right)
{
return self;
}

/// <summary>
/// The count is ignored; the block is released through delete.
/// </summary>
public static unsafe void AllocatorDeallocate(std.allocator* self, sbyte* _Ptr, uint _Count)
{
Module.delete(_Ptr);
}

/// <summary>
/// Allocates _Count bytes, one per character.
/// </summary>
public static unsafe sbyte* AllocatorAllocate(std.allocator* self, uint _Count)
{
return (sbyte*)Module.@new(_Count);
}

/// <summary>
/// Same inline-or-heap choice as StringCStr and StringMyPtr.
/// </summary>
public static unsafe sbyte* StringData(std.basic_string* self)
{
nint ptr;
if (16u <= (uint)(*(int*)((byte*)self + 24)))
{
ptr = *(int*)((byte*)self + 4);
}
else
{
ptr = (nint)self + 4;
}
return (sbyte*)ptr;
}

/// <summary>
/// A fixed limit, one less than uint.MaxValue.
/// </summary>
public static unsafe uint StringMaxSize(std.basic_string* self)
{
return 4294967294u;
}

/// <summary>
/// The allocator reports the full uint range as its limit.
/// </summary>
public static unsafe uint AllocatorMaxSize(std.allocator* self)
{
return uint.MaxValue;
}

// The length of the separator array in ScreenRes.SetResolutionByString: the one character 'x'.
public static int ResolutionSeparatorCount = 1;

public static unsafe void LocaleImplIncref(int impl)
{
// The locale implementation keeps its reference count at offset 4, after its vtable pointer.
++*(int*)((nint)impl + 4);
}

public static unsafe void StringAssign(std.basic_string* self, std.basic_string* _Right, uint _Roff, uint _Count)
{
// At most _Count characters from offset _Roff of _Right. Text of 16 or more characters does not fit
// inline, so it goes on the heap with its pointer at offset 4 and its capacity at offset 24.
uint length = Module.StringSize(_Right) - _Roff;
// Clamps to what remains after _Roff: size 20 and offset 5 leave 15, and _Count 10 cuts that to
// 10.
if (_Count < length)
{
length = _Count;
}
// Heap storage gets length plus 1 bytes for the terminator; shorter text stays inline and keeps
// the capacity the caller set, such as 15 from StringCopy.
if (16u <= length)
{
*(int*)((byte*)self + 4) = (int)Module.AllocateChars(length + 1u, null);
*(int*)((byte*)self + 24) = (int)length;
}
// After the copy, the size and the terminating zero are written at the position the chosen buffer
// gives.
Module.CharMove(Module.StringMyPtr(self), Module.StringData(_Right) + _Roff, length);
*(int*)((byte*)self + 20) = (int)length;
*(Module.StringMyPtr(self) + length) = 0;
}

public static unsafe sbyte* AllocateChars(uint _Count, sbyte* __unnamed001)
{
return (sbyte*)Module.@new(_Count);
}
}

namespace DemoLauncher
{
public partial class Form1 : Form
{
/// <summary>
/// The instance handle and show mode are kept only for the later XDemoCreate call in
/// _startButton_Click.
/// </summary>
public unsafe Form1(HINSTANCE__* hInstance, int nCmdShow) 
{
_hInstance = hInstance;
_nCmdShow = nCmdShow;
InitializeComponent();


}

/// <summary>
/// The native demo exists only if Start was pressed, so it is destroyed and then freed only when
/// _xdemo is set; the designer components are disposed only when disposing is true.
/// </summary>
protected override unsafe void Dispose(bool disposing)
{
XDemo* demo = _xdemo;
if (demo != null)
{
Module.XDemoDestroy(demo);
Module.delete(demo);
}
if (disposing && components != null)
{
components.Dispose();
}
base.Dispose(disposing);
}

/// <summary>
/// Every resolution item has the form width, 'x', height as SetResolutionByString expects; bilinear
/// filtering and full screen start checked, antialias unchecked, and Form1_Load is hooked to the
/// Load event.
/// </summary>
private void InitializeComponent()
{
pictureBox1 = new System.Windows.Forms.PictureBox();
_screenResolutionComboBox = new System.Windows.Forms.ComboBox();
label1 = new System.Windows.Forms.Label();
_antialiasCheckBox = new System.Windows.Forms.CheckBox();
_bilinearFilterCheckBox = new System.Windows.Forms.CheckBox();
_fullscreenCheckBox = new System.Windows.Forms.CheckBox();
_exitButton = new System.Windows.Forms.Button();
_startButton = new System.Windows.Forms.Button();
base.SuspendLayout();
pictureBox1.Location = new System.Drawing.Point(8, 16);
pictureBox1.Name = "pictureBox1";
pictureBox1.Size = new System.Drawing.Size(136, 112);
pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
pictureBox1.TabIndex = 0;
pictureBox1.TabStop = false;
object[] items = new object[6]
{
"640x480",
"800x600",
"1024x768",
"1280x1024",
"1280x800",
"1280x768"
};
_screenResolutionComboBox.Items.AddRange(items);
_screenResolutionComboBox.Location = new System.Drawing.Point(152, 24);
_screenResolutionComboBox.Name = "_screenResolutionComboBox";
_screenResolutionComboBox.Size = new System.Drawing.Size(152, 21);
_screenResolutionComboBox.TabIndex = 1;
_screenResolutionComboBox.SelectedIndexChanged += new System.EventHandler(_screenResolutionComboBox_SelectedIndexChanged);
label1.Location = new System.Drawing.Point(152, 8);
label1.Name = "label1";
label1.Size = new System.Drawing.Size(100, 16);
label1.TabIndex = 2;
label1.Text = "Screen Resolution:";
_antialiasCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
_antialiasCheckBox.Location = new System.Drawing.Point(152, 56);
_antialiasCheckBox.Name = "_antialiasCheckBox";
_antialiasCheckBox.Size = new System.Drawing.Size(152, 24);
_antialiasCheckBox.TabIndex = 3;
_antialiasCheckBox.Text = "Antialias";
_bilinearFilterCheckBox.Checked = true;
_bilinearFilterCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
_bilinearFilterCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
_bilinearFilterCheckBox.Location = new System.Drawing.Point(152, 80);
_bilinearFilterCheckBox.Name = "_bilinearFilterCheckBox";
_bilinearFilterCheckBox.Size = new System.Drawing.Size(152, 24);
_bilinearFilterCheckBox.TabIndex = 4;
_bilinearFilterCheckBox.Text = "Textures Bilinear Filtering";
_fullscreenCheckBox.Checked = true;
_fullscreenCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
_fullscreenCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
_fullscreenCheckBox.Location = new System.Drawing.Point(152, 104);
_fullscreenCheckBox.Name = "_fullscreenCheckBox";
_fullscreenCheckBox.Size = new System.Drawing.Size(152, 24);
_fullscreenCheckBox.TabIndex = 5;
_fullscreenCheckBox.Text = "FullScreen";
_exitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
_exitButton.Location = new System.Drawing.Point(8, 136);
_exitButton.Name = "_exitButton";
_exitButton.TabIndex = 6;
_exitButton.Text = "Exit";
_exitButton.Click += new System.EventHandler(_exitButton_Click);
_startButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
_startButton.Location = new System.Drawing.Point(232, 136);
_startButton.Name = "_startButton";
_startButton.TabIndex = 7;
_startButton.Text = "Start";
_startButton.Click += new System.EventHandler(_startButton_Click);
AutoScaleBaseSize = new System.Drawing.Size(5, 13);
base.ClientSize = new System.Drawing.Size(312, 165);
base.Controls.Add(_startButton);
base.Controls.Add(_exitButton);
base.Controls.Add(_fullscreenCheckBox);
base.Controls.Add(_bilinearFilterCheckBox);
base.Controls.Add(_antialiasCheckBox);
base.Controls.Add(label1);
base.Controls.Add(_screenResolutionComboBox);
base.Controls.Add(pictureBox1);
base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
base.MaximizeBox = false;
base.MinimizeBox = false;
base.Name = "Form1";
Text = "Britelix XDemo Launcher";
Load += new System.EventHandler(Form1_Load);
base.ResumeLayout(false);
}

/// <summary>
/// Closing the form ends Application.Run in WinMain, after which Dispose releases any demo.
/// </summary>
private void _exitButton_Click(object sender, EventArgs e)
{
base.Close();
}

/// <summary>
/// ScreenRes is created before the selection because the selection handler writes into it.
/// </summary>
private void Form1_Load(object sender, EventArgs e)
{
// Choosing the first item sets _screenRes through _screenResolutionComboBox_SelectedIndexChanged.
_screenRes = new ScreenRes(0, 0);
_screenResolutionComboBox.SelectedIndex = 0;
}

private unsafe void _startButton_Click(object sender, EventArgs e)
{
// Allocates a raw native block of sizeof(XDemo), 280 bytes, that XDemoCreate then builds the demo
// in, with the form's window handle as owner.
XDemo* demo = (XDemo*)Module.@new((uint)sizeof(XDemo));
_xdemo = Module.XDemoCreate(demo, _hInstance, _nCmdShow, (HWND__*)base.Handle.ToPointer());
// XOptions holds five ints: width at offset 0, height at 4, then 1 or 0 for antialias at 8,
// bilinear filtering at 12 and fullscreen at 16.
XOptions* options = Module.XDemoGetOptions(_xdemo);
*(int*)options = _screenRes._width;
*(int*)((byte*)options + 4) = _screenRes._height;
*(int*)((byte*)options + 8) = _antialiasCheckBox.Checked ? 1 : 0;
*(int*)((byte*)options + 12) = _bilinearFilterCheckBox.Checked ? 1 : 0;
*(int*)((byte*)options + 16) = _fullscreenCheckBox.Checked ? 1 : 0;
// The native loader takes a null-terminated ANSI name, so the managed string is copied into
// unmanaged memory first.
System.IntPtr name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("XDemo.dat");
Module.XDemoLoad(_xdemo, (sbyte*)name.ToPointer());
System.Runtime.InteropServices.Marshal.FreeHGlobal(name);
// Run returns when the demo ends; closing the launcher then frees the demo in Dispose.
Module.XDemoRun(_xdemo);
// Closing after the run ends the launcher instead of returning to its window.
base.Close();
}

/// <summary>
/// Fires on every selection, including the one Form1_Load sets, so _screenRes always follows the
/// chosen item.
/// </summary>
private void _screenResolutionComboBox_SelectedIndexChanged(object sender, EventArgs e)
{
_screenRes.SetResolutionByString((string)_screenResolutionComboBox.SelectedItem);
}

/// <summary>
/// Null until Start is pressed; Dispose tests it before freeing.
/// </summary>
private unsafe XDemo* _xdemo;

/// <summary>
/// Kept from WinMain and passed unchanged to XDemoCreate.
/// </summary>
private unsafe HINSTANCE__* _hInstance;

/// <summary>
/// Kept from WinMain and passed unchanged to XDemoCreate.
/// </summary>
private int _nCmdShow;

/// <summary>
/// Read by _startButton_Click for the width and height written into the options.
/// </summary>
private ScreenRes _screenRes;

private System.Windows.Forms.PictureBox pictureBox1;

private System.Windows.Forms.ComboBox _screenResolutionComboBox;

private System.Windows.Forms.Label label1;

private System.Windows.Forms.CheckBox _antialiasCheckBox;

private System.Windows.Forms.Button _exitButton;

private System.Windows.Forms.Button _startButton;

private System.Windows.Forms.CheckBox _bilinearFilterCheckBox;

private System.Windows.Forms.CheckBox _fullscreenCheckBox;

private System.ComponentModel.Container components;

/// <summary>
/// Holds the width and height parsed from the chosen resolution text.
/// </summary>
private class ScreenRes
{
	public int _width;

	public int _height;

	public ScreenRes(int width, int height)
	{
		_width = width;
		_height = height;
	}

	public void SetResolutionByString(string res)
	{
	// ResolutionSeparatorCount gives a one-slot array, which the next line fills with 'x'.
	char[]	chars = new char[Module.ResolutionSeparatorCount];
	// Splitting at 'x' turns "1024x768" into "1024" and "768", giving width 1024 and height 768.
	chars[0] = 'x';
	// Each item in the list has exactly one 'x', so the split yields two parts.
	string[] resPair = res.Split(chars);
	// Convert.ToInt32 parses each part as a decimal number.
	this._width = System.Convert.ToInt32(resPair[0]);
	this._height = System.Convert.ToInt32(resPair[1]);
	}
}
}
}

// Native types that the code above only points to. Each is opaque: only its size is declared, as
// the code uses it.
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 280)]
struct XDemo { }

/// <summary>
/// 20 bytes hold the five 4-byte ints that _startButton_Click writes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 20)]
struct XOptions { }

/// <summary>
/// Public because the public WinMain and Form1 constructor take it as a parameter type, and C#
/// requires parameter types to be at least as accessible as the method.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
public struct HINSTANCE__ { }

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
struct HWND__ { }

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
struct _s__ThrowInfo { }

namespace std
{
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
struct _Lockit { }

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
struct _String_base { }

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
struct _Container_base { }

/// <summary>
/// One 4-byte value, the one TimevecCopy and TimevecAssign move.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
struct _Timevec { }

/// <summary>
/// Holds the implementation pointer as a 4-byte int, which LocaleCopy shares and counts.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
struct locale
{
/// <summary>
/// Holds the value LocaleIdCreate stores.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
public struct id { }
}

// The text sits inline from offset 4, its size at offset 20 and its capacity at offset 24.
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
struct basic_string { }

/// <summary>
/// An empty placeholder; StringValCreate stores nothing in it.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
struct _String_val { }

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
struct allocator { }
}
