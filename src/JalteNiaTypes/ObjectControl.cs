/*
 * Acts only as a container for the nested ObjectType enum, which has seven object kinds.
 */
using System;

namespace JalteNia.Assistant.JalteNiaTypes {
    public class ObjectControl {
        public ObjectControl() {

        }

        public enum ObjectType {
            Object,
            Button,
            Text,
            Panel,
            Character,
            GameObject,
            Meter
        }
    }
}
