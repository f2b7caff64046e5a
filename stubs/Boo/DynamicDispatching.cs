// Stand-in for the Boo.Lang.Runtime.DynamicDispatching namespace of the Boo runtime, written for
// this project to run headless. The code only imports the namespace, so it holds one small type.
namespace Boo.Lang.Runtime.DynamicDispatching
{
	/// <summary>A method that the runtime calls for a late-bound call site.</summary>
	internal delegate object Dispatcher(object target, object[] args);
}
