/*
 * Declares a text I/O contract with typed read overloads that fill their ref argument, plus peek,
 * single-character read, line skipping and object or pointer writes.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace PABCSystem
{
	public interface IOSystem
	{
		int peek();
		char read_symbol();
		void read(ref int x);
		void read(ref double x);
		void read(ref char x);
		void read(ref string x);
		void read(ref byte x);
		void read(ref sbyte x);
		void read(ref short x);
		void read(ref ushort x);
		void read(ref uint x);
		void read(ref long x);
		void read(ref ulong x);
		void read(ref float x);
		void read(ref bool x);
		void readln();
		void write(object obj);
		unsafe void write(void* p);
		void writeln();
	}
}
