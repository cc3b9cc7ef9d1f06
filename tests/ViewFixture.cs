/*
 * Builds a view and its main or dialog form for one test and redirects Console.Out into a
 * StringWriter, so the engine's printed events can be read through Events. Dispose restores the
 * console and disposes the form. Tests run one at a time because Console.Out is process-wide.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A view with its main window, as the start builds it, and the engine's printed events.
/// </summary>
internal sealed unsafe class ViewFixture : IDisposable
{
	internal readonly NWFView View = new NWFViewBuilder().create();
	internal readonly NWFMainForm Form;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;

	internal ViewFixture(bool dialog = false)
	{
		Form = dialog ? new NWFDialogForm(View.getPointer()) : new NWFMainForm(View.getPointer());
		View.setForm(Form);
		Console.SetOut(output);
	}

	internal string Events => output.ToString();

	internal int Add(int type, string name, int left, int top, int right, int bottom, int flags = 0, Action<IntPtr> fields = null)
	{
		// The template is allocated with Module1.@new and filled in place. The fields callback
		// runs after the name is converted, so it can change any field before addItem, which
		// returns the new item's id.
		ScreenTemplateItem* sti = (ScreenTemplateItem*)Module1.@new((uint)sizeof(ScreenTemplateItem));
		*sti = new ScreenTemplateItem { type = type, left = left, top = top, right = right, bottom = bottom, flags = flags };
		StringConverter.convert(name, &sti->name);
		fields?.Invoke((IntPtr)sti);
		return View.addItem(sti);
	}

	internal NWFViewItem Item(string name) => View.findItemById(View.getItemIdByName(name));

	internal string Call(string line) => Engine.call(View, line);

	public void Dispose()
	{
		Console.SetOut(console);
		Form.Dispose();
	}
}
