/*
 * Part of the CRM stand-in (see Program.cs): the organizations and their records, in memory, and
 * the service calls computed from them. The entities are those that the data file declares or
 * holds records of, and bulkdeleteoperation; a query on another one is a fault. Queries honour
 * conditions, nested filters, orders, column sets, TopCount and pages (5000 records unless the
 * query's PageInfo asks for fewer). A record with ismanaged="true" can't be deleted. A BulkDelete
 * job deletes what its queries match at once and leaves a completed bulkdeleteoperation record
 * whose asyncoperationid is the job id: status 30 (succeeded), or 31 (failed) where a matching
 * record could not be deleted. WhoAmI answers with the organization's one user, in the business
 * unit that has the organization's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Discovery;
using Microsoft.Xrm.Sdk.Query;

namespace CrmServer
{
    internal class Store
    {
        private readonly List<OrganizationService> organizations;

        public Store(XElement data)
        {
            var entities = new HashSet<string>(data.Elements("Entity").Select(e => (string)e.Attribute("Name")).Concat(data.Descendants("Record").Select(r => (string)r.Attribute("Entity"))));
            entities.Add("bulkdeleteoperation");
            this.organizations = data.Elements("Organization").Select(o => new OrganizationService
            {
                Entities = entities,
                UserId = Guid.NewGuid(),
                Detail = new OrganizationDetail
                {
                    OrganizationId = Guid.NewGuid(),
                    UniqueName = (string)o.Attribute("UrlName"),
                    UrlName = (string)o.Attribute("UrlName"),
                    FriendlyName = (string)o.Attribute("FriendlyName"),
                    State = OrganizationState.Enabled,
                },
                Records = o.Elements("Record").Select(r =>
                {
                    var entity = new Entity((string)r.Attribute("Entity"), Guid.NewGuid());
                    entity[entity.LogicalName + "id"] = entity.Id;
                    foreach (var attribute in r.Attributes().Where(a => a.Name != "Entity"))
                    {
                        entity[attribute.Name.LocalName] = attribute.Value;
                    }

                    return entity;
                }).ToList(),
            }).ToList();
        }

        /// <summary>
        /// The service of the organization with that URL name, or null where there is none.
        /// </summary>
        public IOrganizationService Service(string urlName)
        {
            return this.organizations.FirstOrDefault(o => string.Equals(o.Detail.UrlName, urlName, StringComparison.OrdinalIgnoreCase));
        }

        public DiscoveryResponse Discover(DiscoveryRequest request)
        {
            if (!(request is RetrieveOrganizationsRequest))
            {
                // Any discovery request but RetrieveOrganizations throws here, unlike CRM, which
                // also answers requests such as RetrieveOrganization.
                throw new NotSupportedException("The stand-in does not carry out " + request.GetType().Name);
            }

            var details = new OrganizationDetailCollection();
            details.AddRange(this.organizations.Select(o => o.Detail));
            return new RetrieveOrganizationsResponse { Details = details };
        }

        private class OrganizationService : IOrganizationService
        {
            public OrganizationDetail Detail { get; set; }

            public List<Entity> Records { get; set; }

            public HashSet<string> Entities { get; set; }

            public Guid UserId { get; set; }

            public Guid Create(Entity entity)
            {
                // Create, Associate and Disassociate all throw in this stub, unlike CRM, which
                // carries them out.
                throw new NotSupportedException("The stand-in does not carry out Create");
            }

            public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet)
            {
                return Project(this.Find(entityName, id), columnSet);
            }

            public void Update(Entity entity)
            {
                var stored = this.Find(entity.LogicalName, entity.Id);
                foreach (var attribute in entity.Attributes)
                {
                    stored[attribute.Key] = attribute.Value;
                }
            }

            public void Delete(string entityName, Guid id)
            {
                var entity = this.Find(entityName, id);
                if (IsManaged(entity))
                {
                    throw new InvalidOperationException(string.Format("The managed {0} With Id = {1} cannot be deleted", entityName, id));
                }

                this.Records.Remove(entity);
            }

            public OrganizationResponse Execute(OrganizationRequest request)
            {
                if (request.RequestName == "WhoAmI")
                {
                    var whoAmI = new WhoAmIResponse();
                    whoAmI.Results["UserId"] = this.UserId;
                    whoAmI.Results["BusinessUnitId"] = this.Detail.OrganizationId;
                    whoAmI.Results["OrganizationId"] = this.Detail.OrganizationId;
                    return whoAmI;
                }

                if (request.RequestName != "BulkDelete")
                {
                    throw new NotSupportedException("The stand-in does not carry out " + request.RequestName);
                }

                // The job runs inside this call, and its record is already completed when the
                // response returns, unlike CRM, which queues a bulk delete as an asynchronous
                // system job that completes later, so a status poll there may first find nothing.
                var jobId = Guid.NewGuid();
                var deleted = 0;
                var failed = 0;
                // Only QuerySet and JobName are read: the recipients, recurrence pattern and start
                // time are ignored, so no job recurs and no mail is sent, unlike CRM.
                foreach (QueryExpression query in (QueryBase[])request.Parameters["QuerySet"])
                {
                    this.Check(query.EntityName);
                    deleted += this.Records.RemoveAll(e => e.LogicalName == query.EntityName && Matches(e, query.Criteria) && !IsManaged(e));
                    failed += this.Records.Count(e => e.LogicalName == query.EntityName && Matches(e, query.Criteria));
                }

                var job = new Entity("bulkdeleteoperation", Guid.NewGuid());
                job["bulkdeleteoperationid"] = job.Id;
                job["name"] = request.Parameters["JobName"];
                job["asyncoperationid"] = new EntityReference("asyncoperation", jobId);
                job["statecode"] = new OptionSetValue(3);
                job["statuscode"] = new OptionSetValue(failed == 0 ? 30 : 31);
                job["successcount"] = deleted;
                job["failurecount"] = failed;
                this.Records.Add(job);

                var response = new BulkDeleteResponse();
                response.Results["JobId"] = jobId;
                return response;
            }

            public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities)
            {
                throw new NotSupportedException("The stand-in does not carry out Associate");
            }

            public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities)
            {
                throw new NotSupportedException("The stand-in does not carry out Disassociate");
            }

            public EntityCollection RetrieveMultiple(QueryBase query)
            {
                var expression = query as QueryExpression;
                if (expression == null)
                {
                    // FetchExpression and QueryByAttribute queries throw here, unlike CRM, which
                    // answers both.
                    throw new NotSupportedException("The stand-in answers only QueryExpression queries");
                }

                this.Check(expression.EntityName);
                var matches = this.Records.Where(e => e.LogicalName == expression.EntityName && Matches(e, expression.Criteria)).ToList();
                matches.Sort((x, y) => expression.Orders
                    .Select(o => (o.OrderType == OrderType.Ascending ? 1 : -1) * Compare(Value(x, o.AttributeName), Value(y, o.AttributeName)))
                    .FirstOrDefault(order => order != 0));
                var size = expression.PageInfo.Count > 0 ? Math.Min(expression.PageInfo.Count, 5000) : 5000;
                // Paging goes by PageNumber alone; the cookie handed back records only the page
                // and is never read, unlike CRM, whose cookie marks the last record of the page
                // before.
                var page = Math.Max(expression.PageInfo.PageNumber, 1);
                matches = matches.Take(expression.TopCount ?? int.MaxValue).ToList();
                var result = new EntityCollection
                {
                    EntityName = expression.EntityName,
                    MoreRecords = matches.Count > page * size,
                    PagingCookie = string.Format("<cookie page=\"{0}\" />", page),
                };
                result.Entities.AddRange(matches.Skip((page - 1) * size).Take(size).Select(e => Project(e, expression.ColumnSet)));
                return result;
            }

            private static bool IsManaged(Entity entity)
            {
                return entity.GetAttributeValue<string>("ismanaged") == "true";
            }

            private static Entity Project(Entity entity, ColumnSet columns)
            {
                var copy = new Entity(entity.LogicalName, entity.Id);
                foreach (var attribute in entity.Attributes.Where(a => columns.AllColumns || columns.Columns.Contains(a.Key)))
                {
                    copy[attribute.Key] = attribute.Value;
                }

                return copy;
            }

            private static bool Matches(Entity entity, FilterExpression filter)
            {
                var results = filter.Conditions.Select(c => Matches(entity, c)).Concat(filter.Filters.Select(f => Matches(entity, f))).ToList();
                return results.Count == 0 || (filter.FilterOperator == LogicalOperator.And ? results.All(r => r) : results.Any(r => r));
            }

            private static bool Matches(Entity entity, ConditionExpression condition)
            {
                var actual = Value(entity, condition.AttributeName);
                var values = condition.Values.Select(Normalize).ToList();
                switch (condition.Operator)
                {
                    case ConditionOperator.Null:
                        return actual == null;
                    case ConditionOperator.NotNull:
                        return actual != null;
                    case ConditionOperator.Equal:
                        return actual != null && Compare(actual, values[0]) == 0;
                    case ConditionOperator.NotEqual:
                        return actual != null && Compare(actual, values[0]) != 0;
                    case ConditionOperator.In:
                        return actual != null && values.Any(v => Compare(actual, v) == 0);
                    case ConditionOperator.GreaterThan:
                        return actual != null && Compare(actual, values[0]) > 0;
                    case ConditionOperator.LessThan:
                        return actual != null && Compare(actual, values[0]) < 0;
                }

                // Only the seven operators above are evaluated; CRM also evaluates many more, such
                // as Like, BeginsWith and the date operators.
                throw new NotSupportedException("The stand-in does not evaluate the condition operator " + condition.Operator);
            }

            private static object Value(Entity entity, string attribute)
            {
                return Normalize(entity.Contains(attribute) ? entity[attribute] : null);
            }

            private static object Normalize(object value)
            {
                if (value is EntityReference)
                {
                    return ((EntityReference)value).Id;
                }

                if (value is OptionSetValue)
                {
                    return ((OptionSetValue)value).Value;
                }

                return value is Money ? ((Money)value).Value : value;
            }

            private static int Compare(object x, object y)
            {
                if (x == null || y == null)
                {
                    return x == null ? (y == null ? 0 : -1) : 1;
                }

                if (x is Guid || y is Guid)
                {
                    return new Guid(x.ToString()).CompareTo(new Guid(y.ToString()));
                }

                if (x is string || y is string)
                {
                    return string.Compare(x.ToString(), y.ToString(), StringComparison.OrdinalIgnoreCase);
                }

                return x is DateTime ? ((DateTime)x).CompareTo(Convert.ToDateTime(y)) : Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
            }

            private void Check(string entityName)
            {
                if (!this.Entities.Contains(entityName))
                {
                    throw new InvalidOperationException(string.Format("The entity with a name = '{0}' was not found in the MetadataCache.", entityName));
                }
            }

            private Entity Find(string entityName, Guid id)
            {
                var entity = this.Records.FirstOrDefault(e => e.LogicalName == entityName && e.Id == id);
                if (entity == null)
                {
                    throw new InvalidOperationException(string.Format("{0} With Id = {1} Does Not Exist", entityName, id));
                }

                return entity;
            }
        }
    }
}
