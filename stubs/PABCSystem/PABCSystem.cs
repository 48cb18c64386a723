// A replacement of the PascalABC.NET runtime's system unit (PABCSystem), which no package registry
// serves. It is written from this program's calls to it and holds only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace PABCSystem
{
	public static class PABCSystem
	{
		public static bool IsConsoleApplication;
		public static Dictionary<string, object> __CONFIG__ = new Dictionary<string, object>();
		internal static System.Diagnostics.Stopwatch ProgramTime = new System.Diagnostics.Stopwatch();
		private static System.Random RandomSource = new System.Random();
		// Short strings in typed files hold one byte a character.
		private static Encoding ShortStringEncoding = Encoding.GetEncoding(28591);

		/// <summary>
		/// To the nearest integer, halves away from zero.
		/// </summary>
		public static int Round(double x)
		{
			return (int)Math.Round(x, MidpointRounding.AwayFromZero);
		}

		public static void Sleep(int ms)
		{
			System.Threading.Thread.Sleep(ms);
		}

		/// <summary>
		/// Milliseconds since the system unit was started.
		/// </summary>
		public static int Milliseconds()
		{
			return (int)ProgramTime.ElapsedMilliseconds;
		}

		/// <summary>
		/// A random integer from 0 to n - 1.
		/// </summary>
		public static int Random(int n)
		{
			lock (RandomSource) return RandomSource.Next(n);
		}

		public static int Length(Array a)
		{
			return a.Length;
		}

		public static int Length(string s)
		{
			return s.Length;
		}

		public static string ClipShortString(string s, int n)
		{
			return s.Length > n ? s.Substring(0, n) : s;
		}

		public static string _ObjectToString(object obj)
		{
			return Convert.ToString(obj);
		}

		private static string LocalName(string name)
		{
			return name.Replace('\\', Path.DirectorySeparatorChar);
		}

		// Typed files: each record is its fields in declaration order, each at a fixed size.

		/// <summary>
		/// Sets f up for records of elementType; the k-th string field holds up to stringLengths[k]
		/// characters and is stored as a short string: a length byte, then that many bytes.
		/// shortStringSize is the size of such a string, its length byte included.
		/// </summary>
		public static void TypedFileInit(ref TypedFile f, Type elementType, int shortStringSize, int[] stringLengths)
		{
			f = new TypedFile();
			f.ElementType = elementType;
			f.StringLengths = stringLengths;
			f.Fields = elementType.GetFields(BindingFlags.Public | BindingFlags.Instance);
			Array.Sort(f.Fields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
		}

		public static void Assign(TypedFile f, string name)
		{
			f.Name = LocalName(name);
		}

		/// <summary>
		/// Opens the file for reading from its start, closing it first if it is open.
		/// </summary>
		public static void Reset(TypedFile f)
		{
			Close(f);
			f.Stream = new FileStream(f.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}

		/// <summary>
		/// Creates the file, or empties it, and opens it for writing.
		/// </summary>
		public static void Rewrite(TypedFile f)
		{
			Close(f);
			f.Stream = new FileStream(f.Name, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
		}

		public static bool Eof(TypedFile f)
		{
			return f.Stream.Position >= f.Stream.Length;
		}

		/// <summary>
		/// Reads the next record, boxed as the element type.
		/// </summary>
		public static object TypedFileRead(TypedFile f)
		{
			BinaryReader reader = new BinaryReader(f.Stream);
			object record = Activator.CreateInstance(f.ElementType);
			int stringField = 0;
			foreach (FieldInfo field in f.Fields)
			{
				Type t = field.FieldType;
				object value;
				if (t == typeof(string))
				{
					byte[] bytes = reader.ReadBytes(f.StringLengths[stringField++] + 1);
					value = ShortStringEncoding.GetString(bytes, 1, Math.Min(bytes[0], bytes.Length - 1));
				}
				else if (t == typeof(byte)) value = reader.ReadByte();
				else if (t == typeof(int)) value = reader.ReadInt32();
				else if (t == typeof(double)) value = reader.ReadDouble();
				else throw new NotSupportedException(t.Name);
				field.SetValue(record, value);
			}
			return record;
		}

		public static void Write(TypedFile f, object[] records)
		{
			BinaryWriter writer = new BinaryWriter(f.Stream);
			foreach (object record in records)
			{
				int stringField = 0;
				foreach (FieldInfo field in f.Fields)
				{
					object value = field.GetValue(record);
					if (field.FieldType == typeof(string))
					{
						byte[] bytes = new byte[f.StringLengths[stringField++] + 1];
						string s = ClipShortString((string)value ?? "", bytes.Length - 1);
						bytes[0] = (byte)ShortStringEncoding.GetBytes(s, 0, s.Length, bytes, 1);
						writer.Write(bytes);
					}
					else if (value is byte) writer.Write((byte)value);
					else if (value is int) writer.Write((int)value);
					else if (value is double) writer.Write((double)value);
					else throw new NotSupportedException(field.FieldType.Name);
				}
			}
			writer.Flush();
		}

		public static void Close(TypedFile f)
		{
			if (f.Stream != null) f.Stream.Dispose();
			f.Stream = null;
		}

		// Text files.

		public static void TextFileInit(ref Text f)
		{
			f = new Text();
		}

		public static void Assign(Text f, string name)
		{
			f.Name = LocalName(name);
		}

		/// <summary>
		/// Opens the file for reading from its start, closing it first if it is open.
		/// </summary>
		public static void Reset(Text f)
		{
			Close(f);
			f.Reader = new StreamReader(f.Name);
		}

		public static bool Eof(Text f)
		{
			return f.Reader.EndOfStream;
		}

		/// <summary>
		/// Skips the rest of the line.
		/// </summary>
		public static void Readln(Text f)
		{
			f.Reader.ReadLine();
		}

		public static void Readln(Text f, ref string s)
		{
			s = f.Reader.ReadLine() ?? "";
		}

		public static void Close(Text f)
		{
			if (f.Reader != null) f.Reader.Dispose();
			f.Reader = null;
		}
	}

	public class TypedFile
	{
		public Type ElementType;
		public FieldInfo[] Fields;
		public int[] StringLengths;
		public string Name;
		public FileStream Stream;
	}

	public class Text
	{
		public string Name;
		public StreamReader Reader;
	}

	/// <summary>
	/// Text input and output on the console; the graphics unit's IOGraphABCSystem overrides it.
	/// </summary>
	public class IOStandardSystem
	{
		public virtual void write(object obj)
		{
			Console.Write(PABCSystem._ObjectToString(obj));
		}

		public virtual void writeln()
		{
			Console.WriteLine();
		}

		public virtual char read_symbol()
		{
			return (char)Console.Read();
		}

		public virtual int peek()
		{
			return Console.In.Peek();
		}
	}
}

namespace PABCSystem_implementation______
{
	public static class PABCSystem_implementation______
	{
		/// <summary>
		/// Starts the system unit: Milliseconds counts from here.
		/// </summary>
		public static void InvokeModuleInit()
		{
			PABCSystem.PABCSystem.ProgramTime.Restart();
		}
	}
}

namespace PABCExtensions_implementation______
{
	public static class PABCExtensions_implementation______
	{
		/// <summary>
		/// The extensions unit holds nothing that this program starts.
		/// </summary>
		public static void InvokeModuleInit()
		{
		}
	}
}

namespace __RedirectIOMode_implementation______
{
	public static class __RedirectIOMode_implementation______
	{
		/// <summary>
		/// The IO redirection unit holds nothing that this program starts.
		/// </summary>
		public static void InvokeModuleInit()
		{
		}
	}
}
