// Never assigned or invoked; shaped like the other OK/cancel popup callbacks.
public delegate void Delegate_PopUp_Option();
