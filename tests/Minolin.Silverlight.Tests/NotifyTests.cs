/*
 * Checks the notification base and its collection. Properties store their values through
 * GetValue/SetValue under the calling member's name and raise PropertyChanged only on a real
 * change. A child's change bubbles up as SubPropertyChanged, with one entry per level, until the
 * child is replaced. Collection items report their current position. A deserialized instance can
 * read a property that was never set. The file also checks that name/ID pair lists number from the
 * base ID without being changed afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;
using Xunit;

namespace Minolin.Silverlight.Tests
{
    public class NotifyTests
    {
        class Person : NotifyPropertyChangedBase
        {
            /// <summary>
            /// Neither call passes a name; the property name "Name" that the listener sees is taken
            /// from the calling member.
            /// </summary>
            public string Name { get { return GetValue<string>(); } set { SetValue(value); } }
            public Person Manager { get { return GetValue<Person>(); } set { SetValue(value); } }
        }

        [Fact]
        public void SetValue_ByCallerName_RaisesOnlyOnChange()
        {
            var person = new Person();
            var names = new List<string>();
            person.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            person.Name = "Ali";
            // Assigning the same value again raises nothing, so the list of names holds one entry.
            person.Name = "Ali";
            Assert.Equal("Ali", person.Name);
            Assert.Equal(new[] { "Name" }, names);
        }

        [Fact]
        public void ChildChange_BubblesWithPath_UntilChildIsReplaced()
        {
            var person = new Person();
            var manager = new Person();
            person.Manager = manager;
            var paths = new List<string>();
            // The event's entries run from the inside out: e[0] is the change on the manager
            // (Name) and e[1] is the property of person that holds it (Manager), giving
            // "Manager.Name".
            person.SubPropertyChanged += (s, e) => paths.Add(e[1].PropertyName + "." + e[0].PropertyName);
            manager.Name = "Sara";
            // Replacing Manager detaches the old child. Its later change to "Reza" must not reach
            // person, so the list keeps only the first path.
            person.Manager = new Person();
            manager.Name = "Reza";
            Assert.Equal(new[] { "Manager.Name" }, paths);
        }

        [Fact]
        public void Collection_InsertAndRemove_RenumberTheItemsThatShift()
        {
            var people = new NotifyCollection<Person> { new Person(), new Person() };
            var indexes = new List<int>();
            people.SubPropertyChanged += (s, e) => indexes.Add(e[0].Index);
            var second = people[1];
            people.Insert(0, new Person());
            second.Name = "Ali";
            people.RemoveAt(0);
            second.Name = "Sara";
            // Trace: second starts at index 1. Inserting at 0 moves it to 2, so its change reports
            // 2. Removing index 0 moves it back to 1.
            Assert.Equal(new[] { 2, 1 }, indexes);
        }

        [DataContract]
        public class Badge : NotifyPropertyChangedBase
        {
            /// <summary>
            /// With EmitDefaultValue false, a null Code is not written. On reading back it is never
            /// set, and DataContractSerializer skips constructors, so GetValue must cope with
            /// storage that was never prepared.
            /// </summary>
            [DataMember(EmitDefaultValue = false)]
            public string Code { get { return GetValue<string>(); } set { SetValue(value); } }
        }

        [Fact]
        public void Deserialized_Instance_Reads_A_Property_Never_Set()
        {
            var serializer = new DataContractSerializer(typeof(Badge));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new Badge());
            stream.Position = 0;
            var badge = (Badge)serializer.ReadObject(stream);
            Assert.Null(badge.Code);
        }

        [Fact]
        public void NameIDPairs_OtherBaseID_LeavesTheEarlierListAsItWas()
        {
            var source = new ResourceDataSource { ResourceName = "Shades" };
            var fromOne = ResourceUtility.CreateNameIDPair(source, "Red/Green/Blue", SortOrder.None);
            source.BaseID = 0;
            // With BaseID set to 0, the three slash-separated names are numbered 0, 1, 2.
            Assert.Equal(new[] { 0, 1, 2 }, ResourceUtility.CreateNameIDPair(source, "Red/Green/Blue", SortOrder.None).Select(n => n.ID));
            // This overload, taking a type and a resource name, numbers from the base it is given,
            // 5.
            Assert.Equal(new[] { 5, 6, 7 }, ResourceUtility.CreateNameIDPair(typeof(NotifyTests), "Shades", 5).Select(n => n.ID));
            // The first list, built before BaseID changed, must still read 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }, fromOne.Select(n => n.ID));
        }
    }
}
