// Small working replacement for Zenject, the dependency-injection framework, written from the calls
// in the game's scripts: bindings, constructor and [Inject] field injection, installers, signals,
// IInitializable, and ModestTree.Assert.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Zenject's own attribute also applies to properties, methods and parameters; this stub takes
    /// it only on constructors and fields, and injects no properties or methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public interface IInstaller
    {
        void InstallBindings();
    }

    public abstract class MonoInstaller : MonoBehaviour, IInstaller
    {
        [Inject] protected DiContainer Container;

        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller : ScriptableObject, IInstaller
    {
        [Inject] protected DiContainer Container;

        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived>
    {
    }

    public abstract class Signal<TDerived> where TDerived : Signal<TDerived>
    {
        private readonly List<Action> _listeners = new List<Action>();

        public void Listen(Action listener) => _listeners.Add(listener);

        public void Fire()
        {
            foreach (var listener in _listeners.ToArray()) listener();
        }
    }

    /// <summary>Every binding is a single instance, made on first use unless given.</summary>
    public class ConcreteBinder
    {
        private readonly DiContainer _container;
        private object _instance;

        private readonly Type _concrete;

        internal ConcreteBinder(DiContainer container, Type concrete)
        {
            _container = container;
            _concrete = concrete;
        }

        internal object Instance => _instance ?? (_instance = _container.Instantiate(_concrete));

        public ConcreteBinder FromInstance(object instance)
        {
            _instance = instance;
            return this;
        }

        /// <summary>
        /// In Zenject a binding with no scope gives a new instance on each resolve; this stub keeps
        /// one instance per binding whether or not AsSingle is called.
        /// </summary>
        public ConcreteBinder AsSingle() => this;

        public void NonLazy() => _container.NonLazyBinders.Add(this);
    }

    public class DiContainer
    {
        private readonly Dictionary<Type, List<ConcreteBinder>> _bindings = new Dictionary<Type, List<ConcreteBinder>>();
        internal readonly List<ConcreteBinder> NonLazyBinders = new List<ConcreteBinder>();

        public DiContainer() => BindInstance(this);

        public ConcreteBinder Bind<T>() => Bind(typeof(T), typeof(T));

        public ConcreteBinder BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);

        public ConcreteBinder BindInterfacesTo<T>() => Bind(typeof(T), typeof(T).GetInterfaces());

        public ConcreteBinder BindInterfacesAndSelfTo<T>() => Bind(typeof(T), typeof(T).GetInterfaces().Append(typeof(T)).ToArray());

        public void DeclareSignal<T>() where T : new() => BindInstance(new T());

        private ConcreteBinder Bind(Type concrete, params Type[] contracts)
        {
            var binder = new ConcreteBinder(this, concrete);
            foreach (var contract in contracts)
            {
                if (!_bindings.TryGetValue(contract, out var binders)) _bindings[contract] = binders = new List<ConcreteBinder>();
                binders.Add(binder);
            }
            return binder;
        }

        public T Resolve<T>() => (T) Resolve(typeof(T));

        public object Resolve(Type type) => _bindings.TryGetValue(type, out var binders)
            ? binders.Single().Instance
            : throw new InvalidOperationException("Unable to resolve type " + type);

        /// <summary>Makes the type through its [Inject] constructor, else its longest one, then injects it.</summary>
        internal object Instantiate(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.IsDefined(typeof(InjectAttribute))).ThenByDescending(c => c.GetParameters().Length).First();
            var instance = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            Inject(instance);
            return instance;
        }

        /// <summary>Fills the object's [Inject] fields, its base classes' included.</summary>
        public void Inject(object injectable)
        {
            for (var type = injectable.GetType(); type != null; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsDefined(typeof(InjectAttribute))) field.SetValue(injectable, Resolve(field.FieldType));
            }
        }

        /// <summary>Once the bindings are in: makes the non-lazy ones, then initializes every IInitializable.</summary>
        public void ResolveRoots()
        {
            foreach (var binder in NonLazyBinders) _ = binder.Instance;
            if (!_bindings.TryGetValue(typeof(IInitializable), out var initializables)) return;
            foreach (var binder in initializables) ((IInitializable) binder.Instance).Initialize();
        }
    }
}

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message)
        {
            if (!condition) throw new System.InvalidOperationException("Assert hit! " + message);
        }
    }
}
