// Test base: a fresh engine stand-in for each test, and the server stand-in where a test needs it.
using System;
using SchoolServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    SchoolServerHost server;

    protected EngineTest()
    {
        EngineLoop.Reset();
        DBManager.LogOut();
    }

    protected string StartServer()
    {
        server = new SchoolServerHost(SchoolServerHost.FreePort());
        server.Start();
        Environment.SetEnvironmentVariable("SCHOOL_SERVER", server.BaseUrl);
        return server.BaseUrl;
    }

    protected static T Make<T>(string name = null) where T : Component { return new GameObject(name ?? typeof(T).Name).AddComponent<T>(); }

    public virtual void Dispose()
    {
        server?.Dispose();
        Environment.SetEnvironmentVariable("SCHOOL_SERVER", null);
        EngineLoop.Reset();
    }
}
