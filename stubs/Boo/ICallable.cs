// Stand-in for Boo.Lang.ICallable (the Boo runtime's "callable object" interface that the
// decompiled UnityScript uses for function references), written for this project to run headless.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
