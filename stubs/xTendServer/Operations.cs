// Stand-in for the xTend API server (CalroTix_xTendAPIService): sessions, and the plain generic answer to every operation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CalroTix.xTend;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace xTendServer
{
    /// <summary>One call of an operation: its arguments by name, and the session's user and database.</summary>
    public class Call
    {
        public MethodInfo Method;
        public ParameterInfo[] Parameters;
        public object[] Args;
        public Store Store;
        public string User;

        public T Arg<T>(string name)
        {
            var i = Array.FindIndex(Parameters, p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            return (T)Args[i];
        }

        /// <summary>The stored object of a type whose own value (id, UID, name ...) is the key; else the type's not-found exception.</summary>
        public T Find<T>(object key) where T : class
        {
            return Store.Find<T>(key);
        }
    }

    public static class Operations
    {
        class Session
        {
            public string User;
            public Store Store;
        }

        static readonly object sync = new object();
        static readonly Dictionary<string, string> logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Store> databases = new Dictionary<string, Store>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<Guid, Session> sessions = new Dictionary<Guid, Session>();
        static string defaultDatabase;

        /// <summary>The address callers reach the stand-in by (host:port).</summary>
        public static string ServerName;

        /// <summary>
        /// Reads the settings: &lt;Login Name="" Password=""/&gt; per user, &lt;Database Name="" Default="true"&gt; per database
        /// connection, holding the data objects that database starts with (see <see cref="Store.Seed"/>).
        /// </summary>
        public static void Load(string path)
        {
            var root = XDocument.Load(path).Root;
            foreach (var login in root.Elements("Login"))
                logins[(string)login.Attribute("Name")] = (string)login.Attribute("Password") ?? "";
            foreach (var database in root.Elements("Database"))
            {
                var store = new Store();
                store.Seed(database, null);
                databases[(string)database.Attribute("Name")] = store;
                if ((bool?)database.Attribute("Default") == true || defaultDatabase == null)
                    defaultDatabase = (string)database.Attribute("Name");
            }
        }

        public static bool IsLogin(string user, string password)
        {
            string known;
            return user != null && logins.TryGetValue(user, out known) && known == password;
        }

        public static bool IsUser(string user)
        {
            return user != null && logins.ContainsKey(user);
        }

        public static object Call(MethodInfo method, object[] args)
        {
            lock (sync)
            {
                try
                {
                    var call = new Call { Method = method, Parameters = method.GetParameters(), Args = args };
                    object reply;
                    if (method.DeclaringType == typeof(IConnectionServices))
                        reply = Connection(call);
                    else
                    {
                        Session session;
                        var id = Array.FindIndex(call.Parameters, p => p.Name.Equals("sessionId", StringComparison.OrdinalIgnoreCase));
                        if (id < 0 || !sessions.TryGetValue((Guid)args[id], out session))
                            throw new InvalidSessionException(string.Format("Session {0} is not open.", id < 0 ? null : args[id]));
                        call.Store = session.Store;
                        call.User = session.User;
                        Func<Call, object> effect;
                        reply = Domain.Effects.TryGetValue(method.Name, out effect) ? effect(call) : Generic(call);
                    }
                    reply = Declared(method.ReturnType, reply);
                    Store.Sanitize(reply);
                    return reply ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0}.{1}: {2}: {3}", method.DeclaringType.Name, method.Name, e.GetType().Name, e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// The reply as the wire carries it: an object (or one in a list or page) of a type derived from the declared one, which
        /// names no known types, as an object of the declared type with the same values.
        /// </summary>
        static object Declared(Type declared, object reply)
        {
            var type = ElementOfReply(declared);
            var list = type == declared ? null : reply as IList ?? Store.Get(reply, "Results") as IList;
            for (int i = 0; list != null && i < list.Count; i++)
                list[i] = Declared(type, list[i]);
            if (reply == null || list != null || reply.GetType() == type || !Store.IsData(type) || type.IsDefined(typeof(KnownTypeAttribute), true))
                return reply;
            var copy = Activator.CreateInstance(type, true);
            foreach (var m in Store.Members(type))
                Store.Set(copy, m, Store.Get(reply, m));
            return copy;
        }

        static object Connection(Call c)
        {
            switch (c.Method.Name)
            {
                case "Connect":
                    var user = c.Arg<string>("userName");
                    var database = string.IsNullOrEmpty(c.Arg<string>("databaseConnection")) ? defaultDatabase : c.Arg<string>("databaseConnection");
                    if (!IsUser(user))
                        throw new NotAuthorizedException(string.Format("User '{0}' may not connect.", user));
                    if (!IsLogin(user, c.Arg<string>("password")))
                        throw new InvalidPasswordException(string.Format("Wrong password for user '{0}'.", user));
                    if (database == null || !databases.ContainsKey(database))
                        throw new InvalidDatabaseException(string.Format("There is no database connection '{0}'.", database));
                    var id = Guid.NewGuid();
                    sessions[id] = new Session { User = user, Store = databases[database] };
                    return id;
                case "Disconnect":
                    if (!sessions.Remove(c.Arg<Guid>("sessionId")))
                        throw new InvalidSessionException(string.Format("Session {0} is not open.", c.Arg<Guid>("sessionId")));
                    return null;
                case "GetDatabaseConnections":
                    return databases.Keys.ToList();
                case "GetDefaultDatabaseConnection":
                    return defaultDatabase;
                default:
                    return new List<string> { ServerName };
            }
        }

        #region Generic behaviour

        /// <summary>The first word of an operation name: Get, Create, Update, Delete, Add, Remove ...</summary>
        public static string Verb(string name)
        {
            return name.StartsWith("RemoveAll") ? "RemoveAll" : Regex.Match(name, "^[A-Z][a-z]*").Value;
        }

        /// <summary>The data type an operation name names (the longest one): DeleteStockLocations StockLocation.</summary>
        public static Type Noun(string name)
        {
            return Store.DataTypes.Where(t => name.IndexOf(t.Name, Verb(name).Length, StringComparison.Ordinal) >= 0).OrderByDescending(t => t.Name.Length).FirstOrDefault();
        }

        /// <summary>The data type an argument name names: userGroupName UserGroup, partId PartBase; else null.</summary>
        public static Type TypeFor(string arg)
        {
            var name = Regex.Replace(arg, "(Ids|Id|ID|UID|Names|Name|Number|Code|s)$", "");
            var ends = Store.DataTypes.Where(t => t.Name.EndsWith(name, StringComparison.OrdinalIgnoreCase)).ToList();
            return Store.DataTypes.FirstOrDefault(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase) || t.Name.Equals(name + "Base", StringComparison.OrdinalIgnoreCase))
                ?? (ends.Count == 1 ? ends[0] : null);
        }

        public static Exception Missing(string arg, object value, Type type = null)
        {
            type = type ?? TypeFor(arg);
            return type != null ? Store.NotFound(type, value) : new InvalidParameterException(string.Format("{0} '{1}' was not found.", arg, value));
        }

        static IEnumerable<int> Given(Call c)
        {
            for (int i = 0; i < c.Parameters.Length; i++)
                if (!c.Parameters[i].Name.Equals("sessionId", StringComparison.OrdinalIgnoreCase) && c.Args[i] != null && !"".Equals(c.Args[i]) && !Guid.Empty.Equals(c.Args[i]))
                    yield return i;
        }

        public static object Generic(Call c)
        {
            var verb = Verb(c.Method.Name);
            return verb == "Get" || verb == "Find" || verb == "Lookup" ? Shape(c.Method.ReturnType, Read(c), c) : Write(c, verb);
        }

        /// <summary>
        /// Objects of the type asked for, matching the arguments: an argument that names a member must equal it (or a link of
        /// the object, or, where the member is unset, what the object is linked to); the others tell the object or its links: a
        /// value that tells nothing stored finds nothing, and one that tells none of the objects the named ones leave is passed over.
        /// </summary>
        public static List<Node> Read(Call c)
        {
            var type = ElementOfReply(c.Method.ReturnType);
            var store = c.Store;
            var all = store.All().ToList();
            List<Node> found = null;
            int held = -1;
            if (type != c.Method.ReturnType)
                foreach (var i in Given(c).Where(i => Store.IsKey(c.Parameters[i].ParameterType) || Store.IsData(c.Parameters[i].ParameterType)))
                {
                    var holder = store.Find(null, c.Args[i]);
                    var list = holder == null ? null : Store.Members(holder.Obj.GetType()).FirstOrDefault(m => Store.ElementOf(Store.TypeOf(m)) != null && Store.IsData(Store.ElementOf(Store.TypeOf(m)))
                        && (type.IsAssignableFrom(Store.ElementOf(Store.TypeOf(m))) || Store.ElementOf(Store.TypeOf(m)).IsAssignableFrom(type)));
                    if (list != null)
                    {
                        found = Store.Flatten(Store.Get(holder.Obj, list)).Where(type.IsInstanceOfType).Select(o => new Node { Obj = o, Entry = holder.Entry, Parent = holder }).ToList();
                        held = i;
                        break;
                    }
                }
            found = found ?? store.Candidates(type);
            var scores = found.ToDictionary(n => n, n => 0);
            bool scored = false, narrowed = false;
            foreach (var i in Given(c).Where(i => i != held))
            {
                var p = c.Parameters[i];
                var value = c.Args[i];
                var items = Store.ElementOf(p.ParameterType);
                if (p.ParameterType.IsEnum)
                    found = found.Where(n => EnumPasses(n.Obj, value)).ToList();
                else if (items != null && Store.Member(items, "SearchFieldName") != null)
                    foreach (var criterion in Store.Flatten(value))
                    {
                        var field = Store.Get(criterion, "SearchFieldName").ToString();
                        var wanted = Store.Get(criterion, "SearchValue");
                        found = found.Where(n => Store.Field(n.Obj.GetType(), field) != null
                            ? Equal(Store.Get(n.Obj, Store.Field(n.Obj.GetType(), field)), wanted) : store.Score(n, wanted == null ? null : wanted.ToString(), all) > 0).ToList();
                    }
                else if (Store.IsKey(p.ParameterType) || Store.IsData(p.ParameterType) || (items != null && Store.IsKey(items)))
                {
                    var values = Store.IsData(p.ParameterType) ? new[] { Store.Identity(value) } : items == null ? new[] { value.ToString() } : Store.Flatten(value).Select(v => v.ToString()).ToArray();
                    if (values.Length == 0)
                        continue;
                    var strict = Store.IsData(p.ParameterType) ? null : found.Select(n => Store.Named(n.Obj.GetType(), p.Name)).FirstOrDefault(m => m != null);
                    narrowed |= strict != null;
                    if (strict != null)
                        found = found.Where(n => values.Any(v => Equal(Store.Get(n.Obj, strict.Name), v) || (n.Parent == null && n.Entry.Links.Contains(v))
                            || ("" + Store.Get(n.Obj, strict.Name) == "" && store.Score(n, v) > 0))).ToList();
                    else if (!values.Any(v => all.Any(n => store.Score(n, v) > 0)))
                        found = new List<Node>();
                    else
                    {
                        scored = true;
                        foreach (var n in found.Where(n => !Store.IsData(p.ParameterType) || Store.Identity(n.Obj) != values[0]))
                            scores[n] += values.Max(v => store.Score(n, v, all));
                    }
                }
            }
            if (scored)
            {
                var best = found.Select(n => scores[n]).DefaultIfEmpty(0).Max();
                found = found.Where(n => scores[n] == best && (best > 0 || narrowed)).ToList();
            }
            foreach (var i in Given(c).Where(i => Store.ElementOf(c.Parameters[i].ParameterType) != null && Store.Member(Store.ElementOf(c.Parameters[i].ParameterType), "SortMode") != null))
                foreach (var sort in Store.Flatten(c.Args[i]).Reverse())
                {
                    var field = (Store.Get(sort, "FieldName") ?? Store.Get(sort, "FieldNames")).ToString();
                    var down = Store.Get(sort, "SortMode").ToString() == "DESC";
                    Func<Node, object> key = n => Store.Field(n.Obj.GetType(), field) == null ? Store.Name(n.Obj) : Store.Get(n.Obj, Store.Field(n.Obj.GetType(), field));
                    found = (down ? found.OrderByDescending(key) : found.OrderBy(key)).ToList();
                }
            if (found.Count == 0 && type == c.Method.ReturnType)
            {
                var keys = Given(c).Where(k => Store.IsKey(c.Parameters[k].ParameterType) || Store.IsData(c.Parameters[k].ParameterType)).ToList();
                throw Store.NotFound(type, keys.Count > 0 ? c.Args[keys[0]] : null);
            }
            return found;
        }

        static bool Equal(object value, object wanted)
        {
            return value != null && wanted != null && Store.Like(value.ToString(), wanted.ToString());
        }

        /// <summary>
        /// An enum argument keeps the objects whose member of that enum is in it, or, where its values name types
        /// (FactoryResourceType, PartKind, TrackedDataItemFilter), the objects of the types it holds.
        /// </summary>
        static bool EnumPasses(object o, object value)
        {
            var type = value.GetType();
            var member = Store.Members(o.GetType()).FirstOrDefault(m => (Nullable.GetUnderlyingType(Store.TypeOf(m)) ?? Store.TypeOf(m)) == type);
            var bits = Convert.ToInt64(value);
            if (member != null)
            {
                var own = Store.Get(o, member);
                return own != null && (type.IsDefined(typeof(FlagsAttribute), false) ? (Convert.ToInt64(own) & bits) != 0 : Convert.ToInt64(own) == bits);
            }
            for (var t = o.GetType(); t != typeof(object); t = t.BaseType)
            {
                var name = Enum.GetNames(type).Where(n => t.Name.StartsWith(n)).OrderByDescending(n => n.Length).FirstOrDefault();
                if (name != null)
                    return (Convert.ToInt64(Enum.Parse(type, name)) & bits) != 0;
            }
            return true;
        }

        /// <summary>The data type of a reply: T of T, IEnumerable&lt;T&gt;, PagedSearchResults&lt;T&gt;.</summary>
        public static Type ElementOfReply(Type reply)
        {
            if (reply.IsGenericType && reply.GetGenericTypeDefinition() == typeof(PagedSearchResults<>))
                return reply.GetGenericArguments()[0];
            return Store.ElementOf(reply) ?? reply;
        }

        /// <summary>Makes the reply of the type asked for: the one object, a list, or the page asked for.</summary>
        public static object Shape(Type reply, IEnumerable<Node> nodes, Call c)
        {
            var type = ElementOfReply(reply);
            if (type == reply)
                return nodes.Select(n => n.Obj).FirstOrDefault();
            var objects = nodes.Select(n => n.Obj).Distinct().ToList();
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            if (reply == type.MakeArrayType())
                list = Array.CreateInstance(type, objects.Count);
            if (!reply.IsGenericType || reply.GetGenericTypeDefinition() != typeof(PagedSearchResults<>))
            {
                for (int i = 0; i < objects.Count; i++)
                    if (list.IsFixedSize) list[i] = objects[i]; else list.Add(objects[i]);
                return list;
            }
            int size = c.Arg<int>("pageSize"), number = Math.Max(1, c.Arg<int>("pageNumber"));
            if (size <= 0)
                size = Math.Max(1, objects.Count);
            foreach (var o in objects.Skip((number - 1) * size).Take(size))
                list.Add(o);
            var page = Activator.CreateInstance(reply);
            Store.Set(page, "Results", list);
            Store.Set(page, "PageNumber", number);
            Store.Set(page, "PageSize", size);
            Store.Set(page, "TotalRecords", objects.Count);
            Store.Set(page, "TotalPages", (objects.Count + size - 1) / size);
            return page;
        }

        /// <summary>A new object of the type, its members set from the arguments that name them.</summary>
        public static object Build(Type type, Call c)
        {
            if (type.IsAbstract)
                type = Store.DataTypes.First(t => type.IsAssignableFrom(t) && !t.IsAbstract);
            var o = Activator.CreateInstance(type, true);
            foreach (var i in Given(c).Where(k => !Store.IsData(c.Parameters[k].ParameterType) && Store.ElementOf(c.Parameters[k].ParameterType) == null))
            {
                var m = Store.Named(type, c.Parameters[i].Name);
                if (m != null)
                    Store.Set(o, m, c.Args[i]);
            }
            Store.Prepare(o);
            return o;
        }

        /// <summary>
        /// Create, update or delete the objects given; or, where the first argument names a holder, add to, take from
        /// or set its list of the rest (a user group's users), or else link the rest to it (certifications to a user).
        /// </summary>
        static object Write(Call c, string verb)
        {
            var store = c.Store;
            var given = Given(c).ToList();
            var all = Enumerable.Range(0, c.Parameters.Length).Where(i => !c.Parameters[i].Name.Equals("sessionId", StringComparison.OrdinalIgnoreCase)).ToList();
            var reply = c.Method.ReturnType;
            Func<int, bool> isData = i => Store.IsData(c.Parameters[i].ParameterType) || Store.IsData(Store.ElementOf(c.Parameters[i].ParameterType));
            if (verb == "Delete")
            {
                foreach (var i in given)
                    foreach (var value in Store.Flatten(c.Args[i] is string ? new[] { c.Args[i] } : c.Args[i]).DefaultIfEmpty(c.Args[i]))
                    {
                        var node = isData(i) ? store.Same(value) : store.Find(Noun(c.Method.Name), value);
                        if (node == null)
                            throw isData(i) ? Store.NotFound(value.GetType(), value) : Missing(c.Parameters[i].Name, value, Noun(c.Method.Name));
                        Drop(store, node);
                    }
                return null;
            }
            if (all.Count == 1 && isData(all[0]))
            {
                object first = null;
                foreach (var o in Store.Flatten(c.Args[all[0]]))
                {
                    var same = store.Same(o);
                    if (same == null && (verb == "Update" || verb == "Modify"))
                        throw Store.NotFound(o.GetType(), o);
                    if (same == null)
                        store.Add(o);
                    else
                        Store.CopyInto(same.Obj, o);
                    first = first ?? (same == null ? o : same.Obj);
                }
                return reply.IsInstanceOfType(first) ? first : null;
            }
            if (all.Count == 1 && verb != "RemoveAll")
            {
                var value = c.Args[all[0]];
                if (verb == "Create")
                {
                    var made = Build(reply, c);
                    store.Add(made);
                    return made;
                }
                var holders = store.Entries.Where(e => e.Links.Contains(value.ToString())).ToList();
                if (holders.Count == 0)
                    throw Missing(c.Parameters[all[0]].Name, value);
                holders.ForEach(e => store.Unlink(e, value.ToString()));
                return null;
            }
            var holderArg = all[0];
            var holderNode = isData(holderArg) ? store.Same(c.Args[holderArg]) : store.Find(TypeFor(c.Parameters[holderArg].Name), c.Args[holderArg]);
            if (holderNode == null)
                throw isData(holderArg) ? Store.NotFound(c.Parameters[holderArg].ParameterType, c.Args[holderArg]) : Missing(c.Parameters[holderArg].Name, c.Args[holderArg]);
            var holder = holderNode.Obj;
            var mode = verb == "Remove" || verb == "Unlink" || verb == "Unload" ? "remove" : verb == "RemoveAll" ? "clear" : verb == "Set" || verb == "Define" || verb == "Update" ? "set" : "add";
            var elements = new List<object>();
            var cleared = new HashSet<string>();
            foreach (var i in all.Skip(1))
            {
                var p = c.Parameters[i];
                var value = c.Args[i];
                var newMember = p.Name.StartsWith("new") && !isData(i) ? Store.Named(holder.GetType(), p.Name) : null;
                if (newMember != null)
                    Store.Set(holder, newMember, value);
                else if (isData(i))
                    elements.AddRange(Store.Flatten(value).Select(o => Stored(store, holder, o) is Node same ? Copied(same.Obj, o) : o));
                else if (Store.IsKey(p.ParameterType) || (Store.ElementOf(p.ParameterType) != null && Store.IsKey(Store.ElementOf(p.ParameterType))))
                    elements.AddRange((value is string ? new[] { value } : Store.Flatten(value)).Select(v => (Linked(store, holder, v) ?? store.Find(null, v) ?? new Node { Obj = v.ToString() }).Obj));
            }
            var link = Store.Identity(holder);
            var holderEntry = holderNode.Entry;
            if (mode == "clear")
            {
                var noun = Noun(c.Method.Name.Replace(holder.GetType().Name, ""));
                var list = Lists(holder).FirstOrDefault(m => noun == null || Store.ElementOf(Store.TypeOf(m)).IsAssignableFrom(noun));
                if (list != null)
                    ((IList)Store.Get(holder, list)).Clear();
                else
                    foreach (var e in store.Entries.Where(e => noun != null && noun.IsInstanceOfType(e.Obj)).ToList())
                        store.Unlink(e, link);
            }
            var single = all.Skip(1).Count(i => isData(i) && Store.ElementOf(c.Parameters[i].ParameterType) == null) == 1;
            foreach (var element in elements)
            {
                if (element is string)
                {
                    if (mode == "remove")
                        holderEntry.Links.Remove((string)element);
                    else
                        holderEntry.Links.Add((string)element);
                    continue;
                }
                var list = Lists(holder).FirstOrDefault(m => Store.ElementOf(Store.TypeOf(m)).IsInstanceOfType(element));
                if (list != null)
                {
                    var items = (IList)Store.Get(holder, list);
                    if (mode == "set" && cleared.Add(list.Name))
                        items.Clear();
                    var id = Store.Identity(element);
                    foreach (var same in items.Cast<object>().Where(o => Store.Identity(o) == id).ToList())
                        items.Remove(same);
                    if (mode != "remove")
                    {
                        Store.Prepare(element);
                        items.Add(element);
                    }
                    continue;
                }
                if (mode == "set" && cleared.Add(element.GetType().Name))
                    foreach (var e in store.Entries.Where(e => e.Obj.GetType() == element.GetType() && e.Links.Contains(link)
                        && (!single || Store.Name(element) == null || Store.Name(e.Obj) == Store.Name(element))).ToList())
                        store.Unlink(e, link);
                var entry = store.EntryOf(element);
                if (mode == "remove")
                {
                    var linked = store.Entries.FirstOrDefault(e => e.Links.Contains(link) && (e == entry || (Store.Identity(e.Obj) == Store.Identity(element) && e.Obj.GetType() == element.GetType())));
                    if (linked != null)
                        store.Unlink(linked, link);
                }
                else
                    (entry ?? store.Add(element, null, true)).Links.Add(link);
            }
            if (reply == typeof(void))
                return null;
            if (ElementOfReply(reply) != reply)
                return Shape(reply, elements.Where(ElementOfReply(reply).IsInstanceOfType).Select(o => new Node { Obj = o }), c);
            return elements.FirstOrDefault(reply.IsInstanceOfType) ?? (reply.IsInstanceOfType(holder) ? holder : null);
        }

        /// <summary>The object linked to or held by the holder whose own value is the key, else null.</summary>
        static Node Linked(Store store, object holder, object key)
        {
            var link = Store.Identity(holder);
            return store.All().FirstOrDefault(n => (n.Parent == null ? n.Entry.Links.Contains(link) : ReferenceEquals(n.Parent.Obj, holder))
                && Store.Own(n.Obj).Any(k => Store.Like(k, key.ToString())));
        }

        /// <summary>
        /// The stored object a given one stands for: the one with its Id; for a kind without Id, the one of its name that the
        /// holder holds or is linked to, else one kept for itself (not one that belongs to another holder).
        /// </summary>
        static Node Stored(Store store, object holder, object o)
        {
            var key = Store.Identity(o);
            if (Store.Member(o.GetType(), "Id") != null || key == null)
                return store.Same(o);
            return Linked(store, holder, key) ?? (store.Same(o) is Node same && same.Parent == null && !same.Entry.Owned ? same : null);
        }

        static object Copied(object stored, object given)
        {
            if (!ReferenceEquals(stored, given))
                Store.CopyInto(stored, given);
            return stored;
        }

        /// <summary>The list members of an object that hold data objects.</summary>
        public static IEnumerable<MemberInfo> Lists(object o)
        {
            return Store.Members(o.GetType()).Where(m => Store.ElementOf(Store.TypeOf(m)) != null && Store.IsData(Store.ElementOf(Store.TypeOf(m))) && Store.Get(o, m) is IList);
        }

        /// <summary>Takes an object out of the store, or out of the list that holds it.</summary>
        public static void Drop(Store store, Node node)
        {
            if (node.Parent == null)
                store.Remove(node.Obj);
            else
                foreach (var list in Lists(node.Parent.Obj))
                    ((IList)Store.Get(node.Parent.Obj, list)).Remove(node.Obj);
        }

        #endregion
    }
}
