// Stand-in for the xTend API server (CalroTix_xTendAPIService): the data one database connection of the stand-in holds,
// kept by type and identity, with the reflection it reads and writes the data objects of CalroTix.xTend.DataObjects by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CalroTix.xTend;
using CalroTix.xTend.DataObjects;

namespace xTendServer
{
    /// <summary>One object the store holds, with the ids and names of what it has been linked to.</summary>
    public class Entry
    {
        public object Obj;
        public readonly HashSet<string> Links = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Kept only as linked to something: dropped when its last link goes.</summary>
        public bool Owned;
    }

    /// <summary>An object reachable from an entry, with the object it is nested in.</summary>
    public class Node
    {
        public object Obj;
        public Entry Entry;
        public Node Parent;
    }

    public class Store
    {
        public readonly List<Entry> Entries = new List<Entry>();
        readonly HashSet<Type> stored = new HashSet<Type>();

        #region Reflection

        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, MemberInfo[]> members = new Dictionary<Type, MemberInfo[]>();
        public static readonly Type[] DataTypes = typeof(Item).Assembly.GetTypes().Where(t => t.Namespace == typeof(Item).Namespace && t.IsPublic).ToArray();
        static readonly Type[] exceptions = typeof(xTendException).Assembly.GetTypes().Where(t => typeof(xTendExceptionBase).IsAssignableFrom(t) && !t.IsAbstract).ToArray();

        /// <summary>The data members of a type (for the stand-in's own records, their public properties).</summary>
        public static MemberInfo[] Members(Type type)
        {
            lock (members)
            {
                MemberInfo[] found;
                if (!members.TryGetValue(type, out found))
                {
                    var list = new List<MemberInfo>();
                    for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                        list.AddRange(t.IsDefined(typeof(DataContractAttribute), false)
                            ? t.GetMembers(Instance).Where(m => (m is PropertyInfo || m is FieldInfo) && m.IsDefined(typeof(DataMemberAttribute), false))
                            : t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
                    members[type] = found = list.ToArray();
                }
                return found;
            }
        }

        public static MemberInfo Member(Type type, string name)
        {
            return Members(type).FirstOrDefault(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public static Type TypeOf(MemberInfo m)
        {
            return m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType;
        }

        public static object Get(object o, MemberInfo m)
        {
            return m is PropertyInfo ? ((PropertyInfo)m).GetValue(o) : ((FieldInfo)m).GetValue(o);
        }

        public static void Set(object o, MemberInfo m, object value)
        {
            value = Convert(value, TypeOf(m));
            if (m is PropertyInfo)
                ((PropertyInfo)m).SetValue(o, value);
            else
                ((FieldInfo)m).SetValue(o, value);
        }

        /// <summary>Reads a member by name; null when the object has no such member.</summary>
        public static object Get(object o, string name)
        {
            var m = o == null ? null : Member(o.GetType(), name);
            return m == null ? null : Get(o, m);
        }

        /// <summary>Sets a member by name, internal setters too.</summary>
        public static void Set(object o, string name, object value)
        {
            Set(o, Member(o.GetType(), name), value);
        }

        public static object Convert(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || target.IsInstanceOfType(value))
                return value;
            var text = value.ToString();
            if (target == typeof(Guid))
                return Guid.Parse(text);
            if (target.IsEnum)
                return Enum.Parse(target, text, true);
            if (target == typeof(DateTime))
                return DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static bool IsData(Type t)
        {
            return t != null && t.IsClass && !t.IsArray && (t.Namespace == typeof(Item).Namespace || t.Assembly == typeof(Store).Assembly);
        }

        public static bool IsKey(Type t)
        {
            return t == typeof(string) || t == typeof(Guid) || t == typeof(Guid?);
        }

        /// <summary>The element type of a list type, else null.</summary>
        public static Type ElementOf(Type t)
        {
            if (t == typeof(string))
                return null;
            if (t.IsArray)
                return t.GetElementType();
            var e = t.GetInterfaces().Concat(new[] { t }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return e == null ? null : e.GetGenericArguments()[0];
        }

        /// <summary>A data object's values, and those of the data objects it holds, flattened.</summary>
        public static IEnumerable<object> Flatten(object value)
        {
            if (value == null || value is string)
                return Enumerable.Empty<object>();
            if (value is IEnumerable)
                return ((IEnumerable)value).Cast<object>().Where(o => o != null);
            return new[] { value };
        }

        public static T Clone<T>(T o)
        {
            var serializer = new DataContractSerializer(o.GetType());
            var stream = new MemoryStream();
            serializer.WriteObject(stream, o);
            stream.Position = 0;
            return (T)serializer.ReadObject(stream);
        }

        #endregion

        #region Identity and matching

        /// <summary>Names of members that tell an object: its id, UID, name, number, code or revision.</summary>
        static bool IsOwnName(string n)
        {
            return n == "Id" || n == "UID" || n == "Revision" || n.EndsWith("Name") || n.EndsWith("Number") || n.EndsWith("Code");
        }

        static string Text(object value)
        {
            if (value == null || (value is Guid && (Guid)value == Guid.Empty))
                return null;
            var s = value.ToString();
            return s.Length == 0 ? null : s;
        }

        /// <summary>The values that tell the object itself.</summary>
        public static IEnumerable<string> Own(object o)
        {
            return Members(o.GetType()).Where(m => IsKey(TypeOf(m)) && IsOwnName(m.Name)).Select(m => Text(Get(o, m))).Where(s => s != null);
        }

        /// <summary>The ids the object refers to, and the values telling the single data objects it holds.</summary>
        public static IEnumerable<string> Refs(object o)
        {
            foreach (var m in Members(o.GetType()))
            {
                var type = TypeOf(m);
                if ((type == typeof(Guid) || type == typeof(Guid?)) && m.Name.Length > 2 && m.Name.EndsWith("Id", StringComparison.OrdinalIgnoreCase))
                {
                    var s = Text(Get(o, m));
                    if (s != null)
                        yield return s;
                }
                else if (IsData(type) && ElementOf(type) == null && Get(o, m) != null)
                    foreach (var s in Own(Get(o, m)))
                        yield return s;
            }
        }

        /// <summary>The first own value of the object that is not its Id, else null.</summary>
        public static string Name(object o)
        {
            var id = Text(Get(o, "Id"));
            return Own(o).FirstOrDefault(k => k != id);
        }

        /// <summary>The id by which others link to the object: its Id, else its first own value.</summary>
        public static string Identity(object o)
        {
            return Text(Get(o, "Id")) ?? Own(o).FirstOrDefault();
        }

        public static bool Like(string value, string pattern)
        {
            if (value == null || pattern == null)
                return false;
            if (pattern.IndexOfAny(new[] { '*', '%' }) < 0)
                return value.Equals(pattern, StringComparison.OrdinalIgnoreCase);
            return Regex.IsMatch(value, "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("%", ".*") + "$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Whether an argument name names a member of a type: "userName" UserName, "itemUID" Item.UID,
        /// "templateName" DataTemplate.Name, "newUID" UID, "newIdentity" ERPIdentity.
        /// </summary>
        public static bool Names(string arg, string member, Type owner)
        {
            var a = arg.ToLowerInvariant();
            var isNew = a.StartsWith("new") && a.Length > 3 && char.IsUpper(arg[3]);
            if (isNew)
                a = a.Substring(3);
            var n = member.ToLowerInvariant();
            if (a == n)
                return true;
            if (a.EndsWith(n))
            {
                var prefix = a.Substring(0, a.Length - n.Length);
                for (var t = owner; t != null; t = t.BaseType)
                    if (t.Name.ToLowerInvariant().EndsWith(prefix))
                        return true;
                return false;
            }
            return isNew && a.Length > 2 && n.EndsWith(a);
        }

        /// <summary>The member of a type that an argument names, else null.</summary>
        public static MemberInfo Named(Type type, string arg)
        {
            var all = Members(type).Where(m => Names(arg, m.Name, type)).ToList();
            return all.FirstOrDefault(m => m.Name.Equals(arg, StringComparison.OrdinalIgnoreCase)) ?? all.FirstOrDefault();
        }

        /// <summary>The member a search or sort field names: as an argument would, else the longest member name (not Id, UID, Name) it ends with.</summary>
        public static MemberInfo Field(Type type, string field)
        {
            var f = field.ToLowerInvariant();
            return Named(type, field) ?? Members(type).Where(m => m.Name.Length > 4 && f.EndsWith(m.Name.ToLowerInvariant())).OrderByDescending(m => m.Name.Length).FirstOrDefault();
        }

        /// <summary>Every object reachable from the entries.</summary>
        public IEnumerable<Node> All()
        {
            var seen = new HashSet<object>(new ByReference());
            var nodes = new List<Node>();
            foreach (var entry in Entries)
                Walk(new Node { Obj = entry.Obj, Entry = entry }, seen, nodes);
            return nodes;
        }

        static void Walk(Node node, HashSet<object> seen, List<Node> nodes)
        {
            if (!seen.Add(node.Obj))
                return;
            nodes.Add(node);
            foreach (var m in Members(node.Obj.GetType()))
                if (!(TypeOf(m) == typeof(string)))
                    foreach (var child in Flatten(Get(node.Obj, m)).Where(c => IsData(c.GetType())))
                        Walk(new Node { Obj = child, Entry = node.Entry, Parent = node }, seen, nodes);
        }

        /// <summary>How well a value tells a node: 2 its own value, 1 a value it refers to or is linked to (or its holder is), 0 none.</summary>
        public int Score(Node node, string value)
        {
            if (Own(node.Obj).Any(k => Like(k, value)))
                return 2;
            for (var n = node; n != null; n = n.Parent)
                if ((n != node && Own(n.Obj).Any(k => Like(k, value))) || Refs(n.Obj).Any(k => Like(k, value)) || (n.Parent == null && n.Entry.Links.Any(k => Like(k, value))))
                    return 1;
            return 0;
        }

        /// <summary>As <see cref="Score"/>, also through the id of an object the value tells (a part number for what is linked to the part).</summary>
        public int Score(Node node, string value, List<Node> all)
        {
            var score = Score(node, value);
            if (score > 0)
                return score;
            foreach (var other in all)
                if (other.Obj != node.Obj && Get(other.Obj, "Id") != null && Own(other.Obj).Any(k => Like(k, value)) && Score(node, Text(Get(other.Obj, "Id"))) > 0)
                    return 1;
            return 0;
        }

        /// <summary>The objects of a type that the store holds as entries; for a type it never held so, those nested in its entries.</summary>
        public List<Node> Candidates(Type type)
        {
            if (stored.Any(type.IsAssignableFrom))
                return Entries.Where(e => type.IsInstanceOfType(e.Obj)).Select(e => new Node { Obj = e.Obj, Entry = e }).ToList();
            return All().Where(n => type.IsInstanceOfType(n.Obj)).ToList();
        }

        /// <summary>The object of a type (any, if null) whose own value is the key, else null.</summary>
        public Node Find(Type type, object key)
        {
            var text = key is string || key is Guid ? Text(key) : key == null ? null : Identity(key);
            return text == null ? null : All().FirstOrDefault(n => (type == null || type.IsInstanceOfType(n.Obj)) && Own(n.Obj).Any(k => Like(k, text)));
        }

        public T Find<T>(object key) where T : class
        {
            var node = Find(typeof(T), key);
            if (node == null)
                throw NotFound(typeof(T), key);
            return (T)node.Obj;
        }

        public Entry EntryOf(object o)
        {
            return Entries.FirstOrDefault(e => ReferenceEquals(e.Obj, o));
        }

        #endregion

        #region Changes

        /// <summary>Gives every empty Id of the object and of what it holds a new one, and stamps its times.</summary>
        public static void Prepare(object o)
        {
            var seen = new List<Node>();
            Walk(new Node { Obj = o }, new HashSet<object>(new ByReference()), seen);
            foreach (var node in seen)
            {
                var id = Member(node.Obj.GetType(), "Id");
                if (id != null && (TypeOf(id) == typeof(Guid) || TypeOf(id) == typeof(Guid?)) && Text(Get(node.Obj, id)) == null)
                    Set(node.Obj, id, Guid.NewGuid());
                foreach (var stamp in new[] { "LastModifiedTime", "TimePosted" })
                    if (Member(node.Obj.GetType(), stamp) != null)
                        Set(node.Obj, stamp, DateTime.Now);
            }
        }

        public Entry Add(object o, IEnumerable<string> links = null, bool owned = false)
        {
            Prepare(o);
            var entry = new Entry { Obj = o, Owned = owned };
            stored.Add(o.GetType());
            if (links != null)
                entry.Links.UnionWith(links.Where(l => l != null));
            Entries.Add(entry);
            return entry;
        }

        /// <summary>The stored object with the same type and Id (else the same own value) as the given one, else null.</summary>
        public Node Same(object o)
        {
            var id = Text(Get(o, "Id"));
            var root = o.GetType();
            while (root.BaseType != null && root.BaseType != typeof(object))
                root = root.BaseType;
            if (Member(o.GetType(), "Id") != null)
                return id == null ? null : All().FirstOrDefault(n => root.IsInstanceOfType(n.Obj) && Text(Get(n.Obj, "Id")) == id);
            return Find(root, Own(o).FirstOrDefault());
        }

        /// <summary>Copies the data members of an object onto the stored one.</summary>
        public static void CopyInto(object target, object source)
        {
            foreach (var m in Members(source.GetType()))
                if (Member(target.GetType(), m.Name) != null)
                    Set(target, m, Get(source, m));
            Prepare(target);
        }

        public void Remove(object o)
        {
            Entries.RemoveAll(e => ReferenceEquals(e.Obj, o));
        }

        /// <summary>Takes a link off an entry; an entry kept only as linked goes with its last link.</summary>
        public void Unlink(Entry entry, string link)
        {
            if (entry.Links.Remove(link) && entry.Owned && entry.Links.Count == 0)
                Entries.Remove(entry);
        }

        #endregion

        #region Replies

        /// <summary>Gives every enum value of a reply that its type does not define the type's first value, so the reply serializes.</summary>
        public static void Sanitize(object reply)
        {
            var nodes = new List<Node>();
            foreach (var o in reply is IEnumerable && !(reply is string) ? Flatten(reply) : new[] { reply })
                if (o != null && IsData(o.GetType()))
                    Walk(new Node { Obj = o }, new HashSet<object>(new ByReference()), nodes);
            foreach (var node in nodes)
                foreach (var m in Members(node.Obj.GetType()))
                {
                    var type = Nullable.GetUnderlyingType(TypeOf(m)) ?? TypeOf(m);
                    var value = Get(node.Obj, m);
                    if (type.IsEnum && value != null && !Valid(type, value))
                        Set(node.Obj, m, Enum.GetValues(type).GetValue(0));
                }
        }

        static bool Valid(Type type, object value)
        {
            if (Enum.IsDefined(type, value))
                return true;
            if (!type.IsDefined(typeof(FlagsAttribute), false))
                return false;
            var bits = System.Convert.ToInt64(value);
            foreach (var v in Enum.GetValues(type))
                bits &= ~System.Convert.ToInt64(v);
            return bits == 0;
        }

        /// <summary>The 002 exception that says an object of the type was not found.</summary>
        public static Exception NotFound(Type type, object key)
        {
            var message = string.Format("{0} '{1}' was not found.", type.Name, key is string || key is Guid || key == null ? key : Identity(key));
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var match = exceptions.FirstOrDefault(e => new[] { "NotFoundException", "DoesNotExistsException", "DoesNotExistException" }.Any(s => e.Name == t.Name + s))
                    ?? exceptions.Where(e => Regex.IsMatch(e.Name, "(NotFound|DoesNotExists?)Exception$") && t.Name.EndsWith(Regex.Replace(e.Name, "(NotFound|DoesNotExists?)Exception$", "")))
                        .OrderByDescending(e => e.Name.Length).FirstOrDefault()
                    ?? exceptions.FirstOrDefault(e => e.Name == t.Name + "Exception");
                if (match != null)
                    return (Exception)Activator.CreateInstance(match, message);
            }
            return new xTendException(message);
        }

        #endregion

        #region Seeds

        /// <summary>
        /// Reads the data a database starts with: an element per data object, named as its type, its members as
        /// attributes or as child elements named as the member (a list member holds an element per item); an object
        /// written inside another that has no member for it is kept linked to it.
        /// </summary>
        public void Seed(XElement parent, string link)
        {
            foreach (var element in parent.Elements())
            {
                var linked = new List<KeyValuePair<XElement, object>>();
                var o = Read(element, typeof(object), linked);
                Add(o, new[] { link });
                foreach (var child in linked)
                    Seed(new XElement("x", child.Key), Identity(child.Value));
            }
        }

        static object Read(XElement element, Type type, List<KeyValuePair<XElement, object>> linked)
        {
            var named = DataTypes.FirstOrDefault(t => t.Name == element.Name.LocalName && type.IsAssignableFrom(t));
            if (named == null && (type.IsAbstract || type == typeof(object)))
                throw new InvalidDataException("No data object type " + element.Name.LocalName);
            type = named ?? type;
            var o = Activator.CreateInstance(type, true);
            foreach (var attribute in element.Attributes())
                Set(o, Member(type, attribute.Name.LocalName) ?? Fail(type, attribute.Name.LocalName), attribute.Value);
            foreach (var child in element.Elements())
            {
                var m = Member(type, child.Name.LocalName);
                var items = m == null ? null : ElementOf(TypeOf(m));
                if (m == null)
                    linked.Add(new KeyValuePair<XElement, object>(child, o));
                else if (items == null)
                    Set(o, m, Read(child, TypeOf(m), linked));
                else
                {
                    var list = (IList)(Get(o, m) ?? Activator.CreateInstance(typeof(List<>).MakeGenericType(items)));
                    foreach (var item in child.Elements())
                        list.Add(IsData(items) ? Read(item, items, linked) : Convert(item.Value, items));
                    Set(o, m, list);
                }
            }
            return o;
        }

        static MemberInfo Fail(Type type, string name)
        {
            throw new InvalidDataException(type.Name + " has no member " + name);
        }

        #endregion

        class ByReference : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y) { return ReferenceEquals(x, y); }
            int IEqualityComparer<object>.GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }
    }
}
