// Stand-in for the interview engine's calls into the view: each line names one of NWFView's
// operations, or an item's name and one of its methods, with the arguments; the call is made on
// the UI thread and what it returns is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal static unsafe class Engine
{
	private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Reads calls from standard input until it ends.
	/// </summary>
	internal static void listen(NWFView view)
	{
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string call = line;
				view.getForm().Invoke((MethodInvoker)(() => Console.WriteLine(Engine.call(view, call))));
			}
		});
		reader.IsBackground = true;
		reader.Start();
	}

	internal static string call(NWFView view, string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		object target = view;
		string methodName = words[0];
		string rest = words.Length > 1 ? words[1] : "";
		if (typeof(NWFView).GetMethod(methodName, Members) == null)
		{
			int id = view.getItemIdByName(words[0]);
			if (id == -1)
				return "=> error: no operation or item " + words[0];
			target = view.findItemById(id);
			words = rest.Split(new[] { ' ' }, 2);
			methodName = words[0];
			rest = words.Length > 1 ? words[1] : "";
		}
		MethodInfo[] overloads = target.GetType().GetMethods(Members).Where(m => m.Name == methodName)
			.OrderByDescending(m => m.GetParameters().Length).ToArray();
		foreach (MethodInfo method in overloads)
		{
			List<Func<string>> outputs = new List<Func<string>>();
			object[] arguments;
			try
			{
				arguments = parse(method.GetParameters(), rest, outputs);
			}
			catch (Exception)
			{
				continue;
			}
			if (arguments == null)
				continue;
			try
			{
				object result = method.Invoke(target, arguments);
				string text = method.ReturnType == typeof(void) ? "ok" : show(result, method.ReturnType);
				return "=> " + string.Join(" ", new[] { text }.Concat(outputs.Select(o => o())));
			}
			catch (TargetInvocationException e)
			{
				return "=> error: " + e.InnerException.Message;
			}
		}
		return "=> error: cannot call " + methodName + " with " + rest;
	}

	/// <summary>
	/// Tokens become the arguments; null when they do not fit the parameters.
	/// </summary>
	private static object[] parse(ParameterInfo[] parameters, string rest, List<Func<string>> outputs)
	{
		List<string> tokens = rest.Length == 0 ? new List<string>() : rest.Split(' ').ToList();
		object[] arguments = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			Type type = parameters[i].ParameterType;
			if (tokens.Count == 0)
			{
				if (!type.IsPointer)
					return null;
				Type element = type.GetElementType();
				void* memory = Module1.@new((uint)Marshal.SizeOf(element));
				arguments[i] = (IntPtr)memory;
				outputs.Add(() => show(memory, element));
			}
			else if (type == typeof(string) || type == typeof(std.cp*))
			{
				int count = i == parameters.Length - 1 ? tokens.Count : 1;
				string text = string.Join(" ", tokens.Take(count));
				tokens.RemoveRange(0, count);
				arguments[i] = type == typeof(string) ? (object)text : (IntPtr)strings(text);
			}
			else if (type == typeof(std.NativeMenuItemList*))
			{
				// a popup menu's entries to the end of the line: ID=TEXT|ID=TEXT
				arguments[i] = (IntPtr)Module1.newMenuItems(string.Join(" ", tokens).Split('|').Select(entry => entry.Split(new[] { '=' }, 2))
					.Select(entry => new KeyValuePair<int, string>(int.Parse(entry[0]), entry[1])).ToList());
				tokens.Clear();
			}
			else if (type == typeof(tagRECT*))
			{
				int[] edges = new int[4];
				if (tokens.Count < 4 || !tokens.Take(4).Select((t, n) => int.TryParse(t, out edges[n])).All(ok => ok))
					return null;
				tokens.RemoveRange(0, 4);
				tagRECT* rect = (tagRECT*)Module1.@new((uint)sizeof(tagRECT));
				*rect = new tagRECT { left = edges[0], top = edges[1], right = edges[2], bottom = edges[3] };
				arguments[i] = (IntPtr)rect;
			}
			else
			{
				try
				{
					arguments[i] = Convert.ChangeType(tokens[0], type);
				}
				catch (Exception)
				{
					return null;
				}
				tokens.RemoveAt(0);
			}
		}
		return tokens.Count == 0 ? arguments : null;
	}

	/// <summary>
	/// Consecutive native strings, one for each part of the text between '|'.
	/// </summary>
	private static std.cp* strings(string text)
	{
		string[] parts = text.Split('|');
		std.cp* records = (std.cp*)Module1.@new((uint)(parts.Length * sizeof(std.cp)));
		for (int i = 0; i < parts.Length; i++)
			StringConverter.convert(parts[i], records + i);
		return records;
	}

	private static string show(object value, Type type)
	{
		if (type.IsPointer)
			return show(Pointer.Unbox(value), type.GetElementType());
		return Convert.ToString(value);
	}

	private static string show(void* memory, Type type)
	{
		if (type == typeof(tagRECT))
		{
			tagRECT* rect = (tagRECT*)memory;
			return rect->left + " " + rect->top + " " + rect->right + " " + rect->bottom;
		}
		if (type == typeof(std.cp))
			return memory == null ? "" : StringConverter.convert((std.cp*)memory);
		if (type == typeof(Cell))
			return ((Cell*)memory)->row.ToString();
		if (type == typeof(bool))
			return (*(bool*)memory).ToString();
		if (type == typeof(int))
			return (*(int*)memory).ToString();
		return ((IntPtr)memory).ToString();
	}
}
