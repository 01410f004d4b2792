// Runs a test body in a fresh load of the game's assembly: the game keeps its state in statics,
// as the engine's scripts do, so each test gets its own copy of the game, the engine stand-in
// and their statics.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

static class Isolated
{
	class Context : AssemblyLoadContext
	{
		public Context() : base(true) { }

		protected override Assembly Load(AssemblyName name)
		{
			// The stage files' formatter keeps a cache of the types it has read, so it is loaded
			// afresh too.
			if (name.Name == "Game" || name.Name == typeof(Isolated).Assembly.GetName().Name || name.Name == "System.Runtime.Serialization.Formatters")
				return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
			return null;
		}
	}

	public static void Run(Type type, string method, params string[] args)
	{
		Context context = new Context();
		try
		{
			using (context.EnterContextualReflection())
			{
				Assembly tests = context.LoadFromAssemblyName(typeof(Isolated).Assembly.GetName());
				MethodInfo body = tests.GetType(type.FullName).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				try
				{
					body.Invoke(null, args.Length == 0 ? null : new object[] { args });
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
		finally
		{
			context.Unload();
		}
	}
}
