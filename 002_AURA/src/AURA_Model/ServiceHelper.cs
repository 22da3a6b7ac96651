/*
 * Wraps a COM service object that exchanges XML strings with the lighting service. The constructor
 * creates that object, requests a rescan, then reads the capability XML into DevList and the
 * status XML into SyncList and the LED fields. This order matters because status values are copied
 * only onto LEDs already in DevList. Callers then change the public fields, the DevList entries
 * and the sync flags, and call CreateProfile. CreateProfile first sends the sync list when
 * SyncStatusChange is set, then writes one profile XML through the mediator's indexer under key
 * "L".
 */
using CylaLor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace AURA.AURA_Model
{
    public class ServiceHelper
    {
        /// <summary>
        /// getHostName returns this, and SyncSwitch uses it to keep the host entry's sync state
        /// when sync is turned off. CreateProfile writes the literal "Desktop" instead of reading
        /// this field.
        /// </summary>
        private string HostName = "Desktop";
        /// <summary>
        /// Written into the version element of every profile and sync list sent; RescanDevice and
        /// FreezeService send their own fixed "1.0".
        /// </summary>
        private string version = "1.1";

        public int sync_mode;
        /// <summary>
        /// Used only for temperature mode: CreateProfile writes lower as thermal_threshold_one and
        /// upper as thermal_threshold_two.
        /// </summary>
        public double temperature_upper;
        public double temperature_lower;
        public int effect_speed;
        public int direction;
        public int music_index;
        /// <summary>
        /// Sent as the group's isenabled value in every profile.
        /// </summary>
        public int Power = (int)LightSwitch.ON;

        /// <summary>
        /// Filled by QueryCap and updated by QueryStatus; every entry becomes one led element in
        /// each profile.
        /// </summary>
        public List<DeviceDetail> DevList;
        /// <summary>
        /// Holds one entry per connected device from the status reply; QueryStatus replaces the
        /// list instance each time it runs.
        /// </summary>
        public List<SyncInfo> SyncList;

        //Service Control and Status
        private ServiceMediator ctrl = null;
        /// <summary>
        /// Callers set this after changing sync flags; CreateProfile checks it, sends the sync list
        /// and resets it. SyncSwitch does not set it.
        /// </summary>
        public bool SyncStatusChange = false;


        public string GetServiceVersion()
        {
            return version;
        }
        public string getHostName()
        {
            return HostName;
        }

        //set default value
        public ServiceHelper()
        {
            if (DevList == null)
                DevList = new List<DeviceDetail>();
            if (SyncList == null)
                SyncList = new List<SyncInfo>();
            if (ctrl == null)
            {
                // Creates the service's COM object from its class ID and casts it to the mediator
                // interface; construction throws if the object cannot be created or cast.
                ctrl = (ServiceMediator)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("95775DC4-77AA-4E94-8CF6-68267EEF1856")));
            }

            // Errors from the rescan are only printed, so construction goes on to the queries.
            RescanDevice();
         
            // Must run before QueryStatus, because QueryStatus only updates LEDs already in
            // DevList, matched by id.
            QueryCap();

            
            QueryStatus();
            sync_mode = (int)AuraFunc.AURA_MODE_SYNC_BREATHING; //let device sync and use breathing effect as initial action

            effect_speed = 0;

        }

        //get device capability from the service
        //this only need to call once at window create.
        public Boolean QueryCap()
        {
            
            // Clearing first makes repeated calls rebuild the list instead of appending
            // duplicates; an empty reply below leaves it empty.
            DevList.Clear();

            string query = ctrl.get_QueryAllDeviceCap();

            if (query.Length <= 0)
            {
                Console.WriteLine("[Aura][ServiceHelper] Got  empty capability string");
                return false;
            }

            // XDocument.Parse throws XmlException on malformed text, and this method does not
            // catch it.
            XElement root = XDocument.Parse(query).Root;

            if (root == null)
            {
                Console.WriteLine("[Aura][ServiceHelper] Root Element is NELL");
                return false;
            }

            //XML
            /*
              <device key="Group"> <!--Group device is the container and template of all led devices.-->
                  <led key="Mb : Led 1">
                    <locationname>MB : Led 1</locationname>
                    ...
                  </led>
                  ...
                </device>
            */


            var devs = from device in root.Descendants("device")
                       where (string)device.Attribute("key") == "Group"  //There is a group device that contain all led devices as template.
                       select device;


            // Descendants on the query covers leds under every device keyed Group. Each led must
            // have a locationname child and a key attribute, or Value throws
            // NullReferenceException.
            foreach (XElement device in devs.Descendants("led"))
            {
                DevList.Add(new DeviceDetail
                {
                    name = device.Element("locationname").Value,
                    id = device.Attribute("key").Value
                });

            }

            // True means only that the XML parsed; it may still have yielded zero leds.
            return true;
        }


        //Get device Status from service
        //this need to call before get/set configuration.
        public Boolean QueryStatus()
        {
            
            string query = ctrl.get_QueryAllDeviceStatus();

            if (query.Length <= 0)
            {
                Console.WriteLine("[Aura][ServiceHelper] Got  empty status string");
                return false;
            }
            XElement root = XDocument.Parse(query).Root;

            if (root == null)
            {
                Console.WriteLine("[Aura][ServiceHelper] Root Element is NELL");
                return false;
            }

            //get synclist

            //<connecteddevice key="Desktop">0</connecteddevice>
            SyncList.Clear();
            // Clear empties the old list object before the field is pointed at a new list, so a
            // reference taken earlier sees no entries. Example: <connecteddevice
            // key="Desktop">0</connecteddevice> yields name Desktop, order 0, synced false.
            SyncList = root.Descendants("connecteddevice").Select(node => new SyncInfo
            {
                name = (string)node.Attribute("key"),
                order = Convert.ToInt16(node.Value)
    }).ToList();


            //<ingroupdevice key="Desktop"/> and compare with full device list.
            foreach (XElement node in root.Descendants("ingroupdevice"))
            {
                //sync the status
                foreach (SyncInfo info in SyncList)
                {
                    // Each ingroupdevice key marks every SyncList entry with that name as synced.
                    // Entries that are never named keep the default false, and an unknown key
                    // changes nothing.
                    if (info.name == (string)node.Attribute("key"))
                    {
                        info.synced = true;

                    }
                }


            }

            //get led info
            var devs = from device in root.Descendants("device")
                       where (string)device.Attribute("key") == "Group"
                       select device;

            //<led key="Mb : Led 1">
            foreach (XElement device in devs.First().Descendants("led"))
            {
                // Only the first Group device is read (First throws if there is none). Each led is
                // matched to DevList by id, so leds missing from DevList are skipped, and DevList
                // entries missing from the reply keep their old values.
                foreach (DeviceDetail led in DevList)
                {
                    if (device.Attribute("key").Value == led.id)
                    {
                        // The service writes its numbers with a dot, whatever this machine's
                        // locale, so they are read with the invariant culture.
                        led.color = int.Parse(device.Element("color").Value);
                        led.hue = float.Parse(device.Element("hue").Value, CultureInfo.InvariantCulture);
                        led.saturation = Convert.ToDouble(device.Element("saturation").Value, CultureInfo.InvariantCulture);
                        led.lightness = Convert.ToDouble(device.Element("lightness").Value, CultureInfo.InvariantCulture);
                        led.hue2 = Convert.ToDouble(device.Element("hue2").Value, CultureInfo.InvariantCulture);
                        led.speed = Convert.ToInt32(device.Element("speed").Value);
                        led.direction = Convert.ToInt32(device.Element("direction").Value);
                        // hashue2 arrives as an integer string, and any nonzero value gives true
                        // ("0" false, "1" true); non-numeric text throws. CreateProfile writes it
                        // back as 0 or 1.
                        led.hashue2 = Convert.ToBoolean(Convert.ToInt16(device.Element("hashue2").Value));
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// funcid is written unchanged; mode is both the mode key attribute and the selector for
        /// the extra elements added below.
        /// </summary>
        public void CreateProfile(int funcid, int mode)
        {
            string header = "BRIVERIA_AURA";
            // Every profile says colors are separate (0) and uses single color 1.
            int iscolorsynced = 0;
            int singlecolor = 1;

            // Runs before the profile is built so the service has the new in-group states first.
            // If SendSyncList throws, the flag stays set and the exception leaves this method, so
            // the next call tries again.
            if (SyncStatusChange == true)//check if sync list status change
            {
                //send order and syncstatus to services
                SendSyncList();
                SyncStatusChange = false;
            }

            XDocument doc = new XDocument();
            //add root and version
            XElement root = new XElement("root",
                new XElement("header", header),
                new XElement("version", version),
                new XElement("funcid", funcid),
                new XElement("device",
                    new XAttribute("key", "Group"), //group device is the template and container.

                    new XElement("isenabled", Power),
                    new XElement("scene",
                        new XElement("state", AuraState.STATE_S0),//add s0 state
                        new XElement("mode",                                 // add mode
                            new XAttribute("key", mode),
                            new XElement("iscolorsynced", iscolorsynced), //0 ~ separate , 1 ~ sync
                            new XElement("singlecolor", singlecolor),
                            new XElement("effect_speed", effect_speed)                     
                        )
                    )
                    )
                );

            // Despite its name, scene holds the mode element, and every later addition goes inside
            // mode.
            XElement scene = root.Element("device").Element("scene").Element("mode");
            scene.Add(new XElement("effect_path_order"));
            XElement orders = scene.Element("effect_path_order");
            //add  path order
            int act_order = 0;
            
            // Desktop is always order 0. Every other SyncList entry then gets 1, 2, ... by list
            // position, whatever its stored order or synced flag. Example: [A, Desktop, B] writes
            // Desktop 0, A 1, B 2.
            orders.Add(  new XElement("order",
                            new XAttribute("key", "Desktop"),0
                        ));
            foreach (SyncInfo info in SyncList)
            {
                if (info.name != "Desktop")
                {
                    act_order++;
                    orders.Add( new XElement("order",
                            new XAttribute("key", info.name),
                            act_order
                        ));
                }
                    
               

            }

            // Only these three modes add extra elements; any other mode value adds none.
            switch (mode)
            {
                case (int)AuraFunc.AURA_MODE_COLOR_CYCLE:
                    {
                        scene.Add(new XElement("color_type", "Plain"));
                        scene.Add(new XElement("start_end_color_cycle_start", 0));
                        scene.Add(new XElement("start_end_color_cycle_range", 1));
                        scene.Add(new XElement("start_end_color_cycle_end", 1));
                        scene.Add(new XElement("start_to_end_or_end_to_start", 1));
                        break;
                    }
                case (int)AuraFunc.AURA_MODE_TEMPERATURE:
                    {

                        scene.Add(new XElement("thermal_threshold_one", temperature_lower));
                        scene.Add(new XElement("thermal_threshold_two", temperature_upper));
                        scene.Add(new XElement("thermal_value_type", "Thermal"));
                        break;
                    }
                case (int)AuraFunc.AURA_MODE_MUSIC:
                    {
                        scene.Add(new XElement("music_index", music_index));
                        break;
                    }

            }

            foreach (DeviceDetail dev in DevList)
            {

                // Doubles and floats are written by LINQ to XML in invariant form, matching how
                // QueryStatus reads them back. hashue2 becomes 0 or 1 because a bool would be
                // written as true/false.
                XElement led = new XElement("led",
                    new XAttribute("key", dev.id),
                    new XElement("color", dev.color),
                    new XElement("hue", dev.hue),
                    new XElement("saturation", dev.saturation),
                    new XElement("lightness", dev.lightness),
                    new XElement("speed", dev.speed),
                    new XElement("direction", dev.direction),
                    new XElement("hashue2", Convert.ToInt32(dev.hashue2)),
                    new XElement("hue2", dev.hue2)
                    );

                scene.Add(led);

            }

            string s = root.ToString();
            s = s.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");

            // Any exception is printed and swallowed, so callers cannot tell whether the service
            // accepted the profile.
            try { ctrl["L"] = s; } catch (Exception e) { Console.WriteLine("{0}", e.ToString()); }
             
        }

    
        //call before calling Create Profile
        //to make sure order and syncstatus is synced to service
        public void SendSyncList()
        {
            string header = "BRIVERIA_AURA";
            // Only in-group flags are sent here; the order values in SyncList are not part of this
            // message.
            int funcid = (int)SetFunc.AURA_ORDER;

            XDocument doc = new XDocument();
            //add root and version
            XElement root = new XElement("root",
                new XElement("header", header),
                new XElement("version", version),
                new XElement("funcid", funcid),
                new XElement("devicelist"
                    )
                );

            XElement devlist = root.Element("devicelist");
            //add  device and order
            foreach (SyncInfo info in SyncList)
            {
                // ingroup is 1 for synced and 0 otherwise.
                XElement dev = new XElement("device",
                     new XAttribute("key", info.name),
                     new XElement("ingroup", Convert.ToInt32(info.synced))
                    );


                devlist.Add(dev);

            }

            string s = root.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf - 8\"?>", "");
            Console.WriteLine("[Aura][ServiceHelper]Sync devlist {0}", s);
            if (s != null)
            {
                // No try/catch here, so a failing set reaches the caller; inside CreateProfile
                // that means no profile is sent.
                ctrl["L"] = s;

            }



        }

        //recal service to get status of all devices
        public void RescanDevice()
        {

            // This fixed request uses funcid 8 for the Mainboard device and always carries version
            // 1.0.
            string s = "<root><header>BRIVERIA_AURA</header><version>1.0</version><funcid>8</funcid><device key=\"Mainboard\"><resetall/></device></root>";
            try
            {

                ctrl["L"] = s;
            }
            catch (Exception e)
            {
                Console.WriteLine("{0}", e.ToString());
            }
            
        }

        //freeze Service
        public void FreezeService()
        {
            string s = "<root><header>BRIVERIA_AURA</header><version>1.0</version><funcid>14</funcid></root>";
            // Sent under key "1" rather than "L", and exceptions are not caught.
            ctrl["1"] = s;
        }

        //switch lights of devices in sync to the light of window
        public void SyncSwitch(bool isSync)
        {
            // With isSync true every entry becomes synced. With false every entry except the one
            // named like the host is cleared, and that one keeps its flag. Example: [Desktop=true,
            // A=true] with false gives [Desktop=true, A=false].
            foreach (SyncInfo sync in SyncList)
            {
                if (isSync == false)
                {
                    if (sync.name != getHostName())
                    {
                        sync.synced = false;
                    }
                }
                else { sync.synced = true; }

            }
        }

        //config data type
        public class SyncInfo
        {
            public string name;
            /// <summary>
            /// Read from the status reply, but CreateProfile numbers devices by list position
            /// instead.
            /// </summary>
            public int order;
            /// <summary>
            /// Set from ingroupdevice entries and by SyncSwitch, and sent as ingroup 0 or 1.
            /// </summary>
            public Boolean synced;
        }



    }

}
