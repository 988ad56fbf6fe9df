using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Xunit;

// Each test drives the launcher as a user does, on a Form1 made and shown as WinMain makes it.
public unsafe class LauncherTests
{
    static DemoLauncher.Form1 ShowLauncher()
    {
        var form = new DemoLauncher.Form1(null, 10);
        form.Show();
        return form;
    }

    [Fact]
    public void OpensWithTheFirstResolutionChosen()
    {
        var form = ShowLauncher();
        Assert.Equal("640x480", ((ComboBox)form.Controls["_screenResolutionComboBox"]).SelectedItem);
        form.Close();
    }

    [Fact]
    public void StartHandsTheChosenOptionsToTheDemoAndCloses()
    {
        var form = ShowLauncher();
        ((ComboBox)form.Controls["_screenResolutionComboBox"]).SelectedItem = "1024x768";
        ((CheckBox)form.Controls["_antialiasCheckBox"]).Checked = true;
        ((CheckBox)form.Controls["_fullscreenCheckBox"]).Checked = false;
        int[] options = null;
        // Dispose frees the demo after FormClosing, so its options are read here. Mono's
        // FieldInfo.GetValue boxes a pointer field wrongly, so _xdemo is read with ldfld.
        var readDemo = new DynamicMethod("ReadDemo", typeof(System.IntPtr), new[] { typeof(DemoLauncher.Form1) }, typeof(DemoLauncher.Form1));
        var il = readDemo.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, typeof(DemoLauncher.Form1).GetField("_xdemo", BindingFlags.NonPublic | BindingFlags.Instance));
        il.Emit(OpCodes.Ret);
        form.FormClosing += (sender, e) =>
        {
            var demo = (XDemo*)(System.IntPtr)readDemo.Invoke(null, new object[] { form });
            int* o = (int*)Module.XDemoGetOptions(demo);
            options = new[] { o[0], o[1], o[2], o[3], o[4] };
        };
        ((Button)form.Controls["_startButton"]).PerformClick();
        Assert.Equal(new[] { 1024, 768, 1, 1, 0 }, options);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void ExitWithNoDemoClosesAndDisposes()
    {
        var form = ShowLauncher();
        ((Button)form.Controls["_exitButton"]).PerformClick();
        Assert.True(form.IsDisposed);
    }
}
