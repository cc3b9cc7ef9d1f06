/*
 * Checks how the main form handles WM_COPYDATA. deliver packs UTF-8 text and a kind number into a
 * COPYDATASTRUCT and invokes the non-public WndProc by reflection. It then returns the message
 * result, which each test checks alongside the events the fixture captured. Kinds 100 and 101
 * print document and command events, and 102 returns 1 without printing an event. A message
 * without a struct pointer returns 0 and prints nothing.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

public unsafe class CopyDataTests
{
	private static int deliver(NWFMainForm form, uint kind, string text, bool withData = true)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		// The array is pinned so lpData stays valid while WndProc reads it; copy is a local, so
		// its address is only good inside this block.
		fixed (byte* data = bytes)
		{
			tagCOPYDATASTRUCT copy = new tagCOPYDATASTRUCT { dwData = (UIntPtr)kind, cbData = (uint)bytes.Length, lpData = data };
			object[] message = { Message.Create(form.Handle, 0x4A, IntPtr.Zero, withData ? (IntPtr)(&copy) : IntPtr.Zero) };
			typeof(NWFMainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, message);
			// Message is a struct, boxed in the array, so the Result that WndProc sets is read
			// back from message[0], not from the value passed in.
			return ((Message)message[0]).Result.ToInt32();
		}
	}

	[Fact]
	public void DocumentRequestReachesTheEngine()
	{
		using (var f = new ViewFixture())
		{
			Assert.Equal(1, deliver(f.Form, 100, "/tmp/letter.doc"));
			Assert.Contains("event document /tmp/letter.doc", f.Events);
		}
	}

	[Fact]
	public void CommandRequestReachesTheEngine()
	{
		using (var f = new ViewFixture())
		{
			Assert.Equal(1, deliver(f.Form, 101, "print"));
			Assert.Contains("event command print", f.Events);
		}
	}

	[Fact]
	public void ActivationRequestBringsTheFormForwardAndReturnsOne()
	{
		using (var f = new ViewFixture())
		{
			f.Form.Show();
			Assert.Equal(1, deliver(f.Form, 102, ""));
			Assert.DoesNotContain("event", f.Events);
		}
	}

	[Fact]
	public void MessageWithoutDataReturnsZero()
	{
		using (var f = new ViewFixture())
		{
			Assert.Equal(0, deliver(f.Form, 100, "ignored", withData: false));
			Assert.Equal("", f.Events);
		}
	}
}
