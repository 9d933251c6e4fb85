// Stand-in for Boo.Lang's runtime services, as the scripts call them: setting a property by name.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object SetProperty(object target, string name, object value)
		{
			target.GetType().GetProperty(name).SetValue(target, value);
			return value;
		}
	}
}
