/*
 * Loads archive nodes and their properties from two tables through the wrapped database and
 * assembles them into node objects. AllNodes reads both tables first, turns each archive row into
 * a node via ParseArchiveNode keyed by its ID string, then attaches each property row to the node
 * it names. Failures in reading or parsing are rethrown as DataAccessException naming the query or
 * column being processed.
 */
using System;
using System.Collections.Generic;
using NValidate.Framework;
using System.Data;
using System.Linq;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Atm = Obbera.DataAccess.Interfaces;


namespace Obbera.DataAccess.ModelMDB {
   //--------------------------------------------------------------------------

   /// <summary>
   /// Access database connection specific database model
   /// </summary>
   public class AccessConnection : IDatabaseConnection {

      /// <summary>
      /// Set once in the constructor, which rejects null, so members can use it without checking.
      /// </summary>
      private IDatabase _database;

      //---------------------------------------------------------

      /// <summary>
      /// create a new AccessConnection object
      /// </summary>
      /// <param name="model">model the connection depends on</param>
      public AccessConnection(IDatabase model) {
         Demand.That(model, "model").IsNotNull();
         _database = model;
      }

      //---------------------------------------------------------

      public NodeDataSet[] AllNodes {
         get {
            DataSet archiveDataSet;
            DataSet propertyDataSet;
            Dictionary<string, NodeDataSet> nodesP = new Dictionary<string, NodeDataSet>(0);
            // Holds the current step so the wrapped exception says which query failed.
            string actiontext = "";

            try {
               actiontext = "reading all nodes";
               archiveDataSet = _database.FillDataSet(
                  "SELECT * FROM ArchiveNodes");
               actiontext = "reading all node properties";
               propertyDataSet = _database.FillDataSet(
                  "SELECT * FROM NodeProperties");
            }
            catch (Exception e) {
               throw new DataAccessException(actiontext + " from database failed", e);
            }

            foreach (DataRow row in archiveDataSet.Tables[0].Rows) {
               NodeDataSet newNode = ParseArchiveNode(row);
               // A repeated ID makes Dictionary.Add throw, and that exception is not wrapped.
               nodesP.Add(newNode.ID, newNode);
            }

            string nodeId;
            NodeProperty property;
            string value;
            foreach (DataRow row in propertyDataSet.Tables[0].Rows) {
               try {
                  // Here actiontext names the column being cast, so a DBNull or wrongly typed
                  // value is reported with that column.
                  actiontext = "NodeId";
                  nodeId = (string)row["NodeId"];
                  actiontext = "PropertyId";
                  property = (Atm.NodeProperty)(int)row["PropertyId"];
                  actiontext = "Value";
                  value = (string)row["Value"];
               }
               catch (Exception e) {
                  throw new DataAccessException("Parsing property failed at column " + actiontext, e);
               }
               // The lookup compares strings: an ID of 42 was stored as "42", so NodeId must hold
               // that same text. A NodeId with no matching node throws KeyNotFoundException.
               nodesP[nodeId].Properties.Add(property, value);
            }
            // Dictionary enumeration order is not guaranteed, so callers should not rely on the
            // order of the array.
            return nodesP.Values.ToArray();
         } // get
      } // allNodes

      //---------------------------------------------------------

      private NodeDataSet ParseArchiveNode(DataRow row) {
         Demand.That(row, "row").IsNotNull();
         NodeDataSet newNode = new NodeDataSet();

         // parse NodeType
         int type = (int)row["TypeId"];
         // The type check runs outside the try, so its message carries the bad value itself.
         if (Enum.IsDefined(typeof(NodeType), type)) {
            newNode.Type = (NodeType)type;
         }
         else {
            string msg = "unknown node type found: " + type;
            throw new DataAccessException(msg);
         }

         string actiontext = "";
         try { // parse all other values
            actiontext = "ID";
            newNode.ID = ((int)row["ID"]).ToString();
            actiontext = "Name";
            newNode.Name = (string)row["Name"];
            actiontext = "Comment";
            // A null comment leaves the node's Comment at its default.
            if (row["Comment"].GetType() != typeof(DBNull)) {
               newNode.Comment = (string)row["Comment"];
            }

            // Only the root may lack a parent; for any other type a DBNull ParentNodeID fails the
            // cast.
            if (newNode.Type != NodeType.Root) { // root node has no parent
               actiontext = "ParentNodeID";
               newNode.ParentNodeID = ((int)row["ParentNodeID"]).ToString();
            }
         }
         catch (Exception e) {
            throw new DataAccessException("parsing NodeDataSet failed at " + actiontext, e);
         }

         return newNode;
      } // ParseArchiveNode

   } // AccessConnection
} // namespace
