/*
 * Holds one host's record: address, caption, router, group and parent ids, plus a list of check
 * ids and a list of alarms, each exposed through a plain get/set property. The constructor creates
 * both lists empty, and ToString turns the record and its check ids into multi-line text.
 */
using System.Collections.Generic;

namespace LorlaNo {
    public class HostNode:NodeObject {
        private string _ipAddress;
        private string _hostCaption;
        private int _idRutera;
        private int _idGroup;
        private int _idParent;
        /// <summary>
        /// Untyped list; ToString calls ToString on every element, so a null element there throws.
        /// </summary>
        private System.Collections.ArrayList _idChecks;
        private System.Collections.Generic.List<AlarmInterface> _alarms; 

        internal  List<AlarmInterface> Alarms {
            get {
                return _alarms;
            }
            set {
                _alarms = value;
            }
        }
        /// <summary>
        /// Overrides the base class hook by forwarding to the inherited sayHi.
        /// </summary>
        protected override void virtual1() {
            this.sayHi();
        }
        public int idParent {
            get {
                return _idParent;
            }
            set {
                _idParent = value;
            }
        }

        public override string ToString() {
            string str = "---\nIdGrupe=" + idGroup + "\nIdRutera=" + idRutera + "\nRouter name=" + hostCaption + "\nIp Address:"+ipAddress;
            foreach (object id in IdChecks) {
                str += " check= " + id.ToString();
            }
            return str;
        }

        public System.Collections.ArrayList IdChecks {
            get {
                return _idChecks;
            }
            set {
                _idChecks = value;
            }
        }

        /// <summary>
        /// Starting both lists empty lets ToString loop over zero checks on a new node; assigning
        /// null through a setter makes that loop throw instead.
        /// </summary>
        public HostNode() {
            _idChecks = new System.Collections.ArrayList();
            _alarms = new List<AlarmInterface>();

        }
        public int idGroup {
            get {
                return _idGroup;
            }
            set {
                _idGroup = value;
            }
        }
        public int idRutera {
            get {
                return _idRutera;
            }
            set {
                _idRutera = value;
            }
        }
        public string hostCaption {
            get {
                return _hostCaption;
            }
            set {
                _hostCaption = value;
            }
        }
        public string ipAddress {
            get {
                return _ipAddress;
            }
            set {
                _ipAddress = value;
            }
        }
    }
}
