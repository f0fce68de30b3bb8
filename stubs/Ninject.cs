// Stand-in for Ninject (not served by the package registry): a small kernel that builds bound interfaces
// and concrete classes through their constructors, and yields nothing for what it cannot build.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Parameters;
using Ninject.Syntax;

namespace Ninject.Parameters
{
    public class Parameter
    {
    }
}

namespace Ninject.Syntax
{
    public class Request
    {
        public Type Service { get; set; }
    }

    public interface IResolutionRoot
    {
        Request CreateRequest(Type service, Func<object, bool> constraint, IEnumerable<Parameter> parameters, bool isOptional, bool isUnique);
        IEnumerable<object> Resolve(Request request);
    }

    public class BindingToSyntax<T>
    {
        private readonly Dictionary<Type, Type> bindings;

        public BindingToSyntax(Dictionary<Type, Type> bindings)
        {
            this.bindings = bindings;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            bindings[typeof(T)] = typeof(TImplementation);
        }
    }
}

namespace Ninject
{
    public interface IKernel : IResolutionRoot, IDisposable
    {
        BindingToSyntax<T> Bind<T>();
        IResolutionRoot BeginBlock();
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Type> bindings = new Dictionary<Type, Type>();

        public BindingToSyntax<T> Bind<T>()
        {
            return new BindingToSyntax<T>(bindings);
        }

        public IResolutionRoot BeginBlock()
        {
            return new Block(this);
        }

        public Request CreateRequest(Type service, Func<object, bool> constraint, IEnumerable<Parameter> parameters, bool isOptional, bool isUnique)
        {
            // The constraint, parameters and isOptional flag are ignored here, and a service that
            // cannot be built yields an empty list; Ninject throws an ActivationException for a
            // non-optional request it cannot resolve.
            return new Request { Service = service };
        }

        public IEnumerable<object> Resolve(Request request)
        {
            var instance = Build(request.Service);
            return instance == null ? new object[0] : new[] { instance };
        }

        private object Build(Type service)
        {
            Type implementation;
            if (!bindings.TryGetValue(service, out implementation))
            {
                if (service.IsAbstract || service.IsInterface || service.IsValueType || service == typeof(string) || service.ContainsGenericParameters)
                {
                    return null;
                }
                implementation = service;
            }
            foreach (var constructor in implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var arguments = constructor.GetParameters().Select(p => Build(p.ParameterType)).ToArray();
                if (arguments.All(a => a != null))
                {
                    return constructor.Invoke(arguments);
                }
            }
            return null;
        }

        public void Dispose()
        {
        }

        private class Block : IResolutionRoot, IDisposable
        {
            private readonly StandardKernel kernel;

            public Block(StandardKernel kernel)
            {
                this.kernel = kernel;
            }

            public Request CreateRequest(Type service, Func<object, bool> constraint, IEnumerable<Parameter> parameters, bool isOptional, bool isUnique)
            {
                return kernel.CreateRequest(service, constraint, parameters, isOptional, isUnique);
            }

            public IEnumerable<object> Resolve(Request request)
            {
                return kernel.Resolve(request);
            }

            /// <summary>
            /// Disposing the block does nothing here, whereas a Ninject activation block releases
            /// the instances it activated.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
