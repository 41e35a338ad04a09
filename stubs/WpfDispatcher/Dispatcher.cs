// Stand-in for WPF's System.Windows.Threading.Dispatcher (WindowsBase), whose BeginInvoke Mono
// leaves unimplemented and whose queue the WinForms message loop does not pump. Only the members
// the sensor model library calls: CurrentDispatcher and BeginInvoke(Delegate, params object[]),
// which posts the call to the SynchronizationContext of the thread that asked for
// CurrentDispatcher (the WinForms UI thread in the program), or to the thread pool where that
// thread has none. As on one dispatcher thread, its calls run one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher current;

        private readonly SynchronizationContext context;

        private readonly object running = new object();

        private Dispatcher(SynchronizationContext context)
        {
            this.context = context;
        }

        public static Dispatcher CurrentDispatcher
        {
            get
            {
                if (current == null)
                {
                    current = new Dispatcher(SynchronizationContext.Current);
                }
                return current;
            }
        }

        public void BeginInvoke(Delegate method, params object[] args)
        {
            if (context != null)
            {
                context.Post(state => { lock (running) Invoke(method, args); }, null);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(state => { lock (running) Invoke(method, args); });
            }
        }

        /// <summary>
        /// Calls the delegate directly, through an invoker compiled once per delegate type: that
        /// keeps a delegate bound to a base method (base.OnListChanged) bound to it, where Mono's
        /// reflection (DynamicInvoke) would call the override.
        /// </summary>
        private static void Invoke(Delegate method, object[] args)
        {
            Action<Delegate, object[]> invoker;
            lock (Invokers)
            {
                if (!Invokers.TryGetValue(method.GetType(), out invoker))
                {
                    ParameterExpression target = Expression.Parameter(typeof(Delegate));
                    ParameterExpression values = Expression.Parameter(typeof(object[]));
                    Expression[] arguments = method.GetType().GetMethod("Invoke").GetParameters()
                        .Select((p, i) => (Expression)Expression.Convert(Expression.ArrayIndex(values, Expression.Constant(i)), p.ParameterType))
                        .ToArray();
                    invoker = Expression.Lambda<Action<Delegate, object[]>>(
                        Expression.Invoke(Expression.Convert(target, method.GetType()), arguments), target, values).Compile();
                    Invokers[method.GetType()] = invoker;
                }
            }
            invoker(method, args);
        }

        private static readonly Dictionary<Type, Action<Delegate, object[]>> Invokers = new Dictionary<Type, Action<Delegate, object[]>>();
    }
}
