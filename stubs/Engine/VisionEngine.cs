// Stand-in for the Vision engine, the native side that this plug-in drives. It is not the engine and renders
// nothing: a native object is a zero-filled unmanaged memory block of a struct type, recorded here with its type
// so that an archive can tell what was written. Resources (models, meshes, textures, effect files) are objects
// registered by file name; no engine file format is parsed. Reference counts are plain counters.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static unsafe partial class VisionEngine
{
  private sealed class NativeRecord
  {
    public Type Type;
    public int Size;
    public object Data;
  }

  private static readonly Dictionary<IntPtr, NativeRecord> s_objects = new Dictionary<IntPtr, NativeRecord>();
  private static readonly Dictionary<string, IntPtr> s_resources = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);

  #region Native memory

  /// <summary>Allocates a zero-filled native object of type T.</summary>
  public static T* New<T>() where T : unmanaged
  {
    return (T*)Alloc(typeof(T), sizeof(T));
  }

  /// <summary>Allocates a zero-filled native array of count elements.</summary>
  public static T* NewArray<T>(int count) where T : unmanaged
  {
    return (T*)Alloc(typeof(T[]), System.Math.Max(1, count) * sizeof(T));
  }

  /// <summary>Allocates a zero-filled native object of a struct type known at run time (its size rounded up to
  /// the 8 bytes that a struct holding a pointer is aligned to).</summary>
  public static void* New(Type type)
  {
    return Alloc(type, (Marshal.SizeOf(type) + 7) & ~7);
  }

  /// <summary>A native, zero-terminated ANSI copy of the string (null for null).</summary>
  public static sbyte* NewString(string text)
  {
    if (text == null)
      return null;
    IntPtr p = Marshal.StringToHGlobalAnsi(text);
    s_objects[p] = new NativeRecord { Type = typeof(sbyte[]), Size = text.Length + 1 };
    return (sbyte*)p;
  }

  private static void* Alloc(Type type, int size)
  {
    IntPtr p = Marshal.AllocHGlobal(size);
    byte* b = (byte*)p;
    for (int i = 0; i < size; i++)
      b[i] = 0;
    s_objects[p] = new NativeRecord { Type = type, Size = size };
    return (void*)p;
  }

  /// <summary>Frees a native object; null and freed pointers are ignored.</summary>
  public static void Delete(void* p)
  {
    if (p != null && s_objects.Remove((IntPtr)p))
      Marshal.FreeHGlobal((IntPtr)p);
  }

  public static bool IsAlive(void* p)
  {
    return p != null && s_objects.ContainsKey((IntPtr)p);
  }

  /// <summary>The struct type that a live native object was created as (null for unknown pointers).</summary>
  public static Type TypeOf(void* p)
  {
    NativeRecord r;
    return p != null && s_objects.TryGetValue((IntPtr)p, out r) ? r.Type : null;
  }

  public static int SizeOf(void* p)
  {
    NativeRecord r;
    return p != null && s_objects.TryGetValue((IntPtr)p, out r) ? r.Size : 0;
  }

  /// <summary>Managed data that the stand-in keeps beside a native object (lists, names).</summary>
  public static T GetData<T>(void* p) where T : class, new()
  {
    NativeRecord r = s_objects[(IntPtr)p];
    if (r.Data == null)
      r.Data = new T();
    return (T)r.Data;
  }

  #endregion

  #region Resources

  /// <summary>Registers a native resource under its file name (the engine's resource manager).</summary>
  public static void RegisterResource(string filename, void* resource)
  {
    s_resources[filename] = (IntPtr)resource;
  }

  /// <summary>The resource registered under that file name, if it is alive and of type T; else null.</summary>
  public static T* FindResource<T>(string filename) where T : unmanaged
  {
    IntPtr p;
    if (string.IsNullOrEmpty(filename) || !s_resources.TryGetValue(filename, out p) || TypeOf((void*)p) != typeof(T))
      return null;
    return (T*)p;
  }

  #endregion
}
