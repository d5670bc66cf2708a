// Minimal stand-in for the WPF shell: every shell-only interface answers through one proxy that
// records the calls and lets a test answer them (a dialog's result, a message box's choice).
using System.Reflection;
using EvneZo.Interfaces;
using EvneZo.MVVM;
using Microsoft.Extensions.DependencyInjection;

namespace EvneZo.App.Tests;

public sealed class Shell
{
    public static readonly Type[] Interfaces =
    {
        typeof(IMainWindow), typeof(INavigationService), typeof(INotificationService), typeof(IMainNotificationService),
        typeof(IClipboardService), typeof(IThemeService), typeof(IScreenService), typeof(IReportEditor), typeof(IFileDialogService),
    };

    /// <summary>Every call made to the shell: method name and arguments.</summary>
    public List<(string Method, object[] Args)> Calls { get; } = new();

    /// <summary>Answers by method name; without one a call returns its type's default (Navigate returns true).</summary>
    public Dictionary<string, Func<object[], object>> Answers { get; } = new();

    public List<BindableBase> Pages => Calls.Where(c => c.Method == "Navigate").Select(c => (BindableBase)c.Args[0]).ToList();

    public void Register(IServiceCollection services)
    {
        foreach (var type in Interfaces)
        {
            var create = typeof(DispatchProxy).GetMethod(nameof(DispatchProxy.Create), 2, Type.EmptyTypes)!.MakeGenericMethod(type, typeof(Proxy));
            var proxy = create.Invoke(null, null)!;
            ((Proxy)proxy).Shell = this;
            services.AddSingleton(type, proxy);
        }
    }

    public class Proxy : DispatchProxy
    {
        internal Shell Shell;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            lock (Shell.Calls) Shell.Calls.Add((method.Name, args));
            if (Shell.Answers.TryGetValue(method.Name, out var answer)) return answer(args);
            if (method.Name == "Navigate") return true;
            var type = method.ReturnType;
            if (type == typeof(Task)) return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, new[] { Default(type.GetGenericArguments()[0]) });
            return Default(type);
        }

        private static object Default(Type type) => type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
    }
}
