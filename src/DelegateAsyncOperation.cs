/*
 * Callback type handed a Unity AsyncOperation; the using brings that type in.
 */
using UnityEngine;

public delegate void DelegateAsyncOperation(AsyncOperation asyncOperation);
